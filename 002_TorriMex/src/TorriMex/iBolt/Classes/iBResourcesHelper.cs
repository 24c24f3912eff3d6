/*
 * Holds checks that read a resource's settings from a dictionary keyed by property name. The FTP
 * check creates a request to the "Server" value, logs in with the "User" and "Password" values,
 * and asks for a directory listing.
 */
using System.Collections.Generic;
using System.Web;
using System.Net;
using System.IO;





namespace TorriMex.iBolt.Classes
{
    class iBResourcesHelper
    {
     
  

        public void EmailValidate(Dictionary<string, iBCustomProperty> dic)
        {

        }


        public void JW4Validate(Dictionary<string, iBCustomProperty> dic)
        {

           


        }

       public void JSalesForce(Dictionary<string, iBCustomProperty> dic)
        {

         

        }

        public bool FtpValidate(Dictionary<string,iBCustomProperty> dic)
        {

            bool res = false;
            

                 FtpWebRequest request = (FtpWebRequest)WebRequest.Create(dic["Server"].Value as string);
                 request.Credentials = new NetworkCredential((string) dic["User"].Value, (string)dic["Password"].Value);
                 request.Method = WebRequestMethods.Ftp.ListDirectory;
                 
                 // A missing key, an unreachable server or a rejected login throws instead of
                 // returning false, so the method returns true only when GetResponse completes.
                 FtpWebResponse response = (FtpWebResponse)request.GetResponse();    
                 res = true;
               



            return res;

        }
        

    }
}
