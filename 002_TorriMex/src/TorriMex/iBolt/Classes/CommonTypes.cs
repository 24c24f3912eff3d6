/*
 * Holds application-wide lookup tables as static members: fixed string arrays of display choices,
 * and four dictionaries that map display names to codes, to property class names and to numeric
 * IDs. The dictionaries start empty and are filled only by InitDictionaryCollections, so any
 * lookup made before that call finds nothing. GetLangDictionary and GetPropertiesDic return the
 * live dictionary instances, so callers see whatever the last initialization put in them, and a
 * caller that edits a returned dictionary edits the shared table.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Windows.Markup;
using System.Windows.Threading;
using Microsoft.Build.Tasks;
using System.Xml.Serialization;
using System.Xml.Schema;
using TorriMex.Common.Controls;
using TorriMex.Common.Forms;

using System.Security.Cryptography;
using Microsoft.VisualStudio.TextManager.Interop;
using TorriMex.iBolt.ScreenBuilder;
using System.Windows.Controls.Primitives;
using log4net;
using log4net.Config;
using TorriMex.iBolt.MapperNS.Schemas;
using TorriMex.iBolt.Repositories;
using TorriMex.iBolt.Utils;
using iBoltParser;

namespace TorriMex.iBolt.Classes
{
    /// <summary>
    /// Static holder with no instance state; every member is shared across the whole process, and
    /// nothing here locks the dictionaries while InitDictionaryCollections clears and refills them.
    /// </summary>
    public static class CommonTypes
    {

        #region External Object Dictionaries

        /// <summary>
        /// Stored as a byte; with no explicit values NA is 0, Root 1, Category 2 and Instance 3, so
        /// default(RcNodeType) is NA.
        /// </summary>
        public enum RcNodeType : byte
        {
            NA,
            Root,
            Category,
            Instance
        }
       

        /// <summary>
        /// Fixed choice lists; neither the fields nor the arrays are read-only, so any caller can
        /// replace an element and every other user of the array sees the change.
        /// </summary>
        public static string[] _YesNo = new string[] { "Yes", "No" };
        public static string[] _AddressTypes = new string[] { "Direct", "TCP/IP", "Public", "Private" };
        public static string[] _ServerType = new string[] { "Pop", "IMAP" };
        /// <summary>
        /// Display names for the language choice; the same names in the same order are the keys of
        /// LanguageDic, so a name picked here can be looked up there once the dictionaries are
        /// initialized, e.g. 'Chinese(traditional)' gives 'ZF'.
        /// </summary>
        public static string[] _Language = new string[] { "English", "Japanese", "German", "Hebrew", "Bulgarian", "Chinese", "Chinese(traditional)", "Croatian", "Czech", "Danish", "Dutch", "Finnish", "French", "Greek", "Hungarian", "Italian", "Korean", "Norwegian", "Polish", "Portuguese", "Romanian", "Russian", "Slovakian", "Slovene", "Spanish", "Swedish", "Thai", "Turkish" };
        /// <summary>
        /// A second language list that mixes plain names with region-suffixed ones; some plain
        /// names, such as 'Hebrew' or 'German', match keys in LanguageDic, while suffixed names
        /// such as 'Spanish_Ar' do not.
        /// </summary>
        public static string[] _LanguageB1 = new string[] { "Hebrew", "Spanish_Ar", "English", "Polish", "English_Sg", "Spanish_Pa", "English_Gb", "German", "Serbian", "Danish", "Norwegian", "Italian", "Hungarian", "Chinese", "Dutch", "Finnish", "Greek", "Portuguese", "Swedish", "English_Cy", "French", "Spanish", "Russian", "Spanish_La", "Czech_Cz", "Slovak_Sk", "Korean_Kr", "Portuguese_Br", "Japanese_Jp", "TrdtnlChinese_Hk" };
        public static string[] _DBServerType = new string[] { "MSSQL" };

        /// <summary>
        /// Display names for character encodings, looked up as keys of EncodingDic; most entries
        /// match a key there exactly, e.g. 'Cyrillic (Windows)' maps to 'windows_1251'.
        /// </summary>
        public static string[] _Encoding = new string[] { "West European", "Central and East European", "South European", "North European", "Cyrillic (ISO)", "Arabic,Greek", "Hebrew,Turkish", "Thai", "US_ASCII", "Unicode(UTF_8)", "Japanese (Shift_JIS)", "Japanese (EUC_JP)", "Japanese (ISO_2022_JP)", "Korean (EUC_KR)", "Chinese (GB2312)", "Taiwanese (Big5)", "Cyrillic (Windows)", "Unicode(UTF_16)" };
        /// <summary>
        /// Locale names in 'Language_Region' form; no dictionary in this class is keyed by them.
        /// </summary>
        public static string[] _LocalName = new string[] { "Arabic_Saudi Arabia", "Chinese (Simplified)_China", "Chinese (Traditional)_Taiwan", "Dutch_Netherlands", "English_Australia", "English_Canada", "English_United Kingdom", "English_United States", "French_Canada", "French_France", "German_Germany", "Hebrew_Israel", "Hindi_India", "Italian_Italy", "Japanese_Japan", "Korean_South Korea", "Portuguese_Brazil", "Spanish_Spain", "Swedish_Sweden", "Thai (Western digits)_Thailand", "Thai (Thai digits)_Thailand" };

        /// <summary>
        /// Language display name to a two-letter code, e.g. 'German' to 'DE'.
        /// </summary>
        public static Dictionary<string, string> LanguageDic = new Dictionary<string, string>();
        /// <summary>
        /// Resource type name to a dotted properties class name given as a string; several types
        /// map to null, so TryGetValue can succeed and still yield null, and callers must check the
        /// value as well as the key.
        /// </summary>
        public static Dictionary<string, string> RcType2Properties = new Dictionary<string, string>();
        /// <summary>
        /// Resource type name to a numeric type ID; it has exactly the same 29 keys as
        /// RcType2Properties, so a name found in one map is also found in the other.
        /// </summary>
        public static Dictionary<string, int> RcType2ID = new Dictionary<string, int>();
        /// <summary>
        /// Encoding display name to an encoding identifier written with underscores, e.g.
        /// 'Unicode(UTF_8)' to 'UTF_8'.
        /// </summary>
        public static Dictionary<string, string> EncodingDic = new Dictionary<string, string>();


        /// <summary>
        /// Returns the shared LanguageDic itself, which stays empty until InitDictionaryCollections
        /// has run.
        /// </summary>
        public static Dictionary<string, string> GetLangDictionary()
        {
            return LanguageDic;
        }

        /// <summary>
        /// Returns the shared RcType2Properties instance, under the same timing rule as
        /// GetLangDictionary.
        /// </summary>
        public static Dictionary<string, string> GetPropertiesDic()
        {
            return RcType2Properties;
        }

        #endregion

        #region Initializers

        /// <summary>
        /// Rebuilds all four dictionaries. Each one is cleared before its entries are added because
        /// Dictionary.Add throws ArgumentException on an existing key. Without Clear a second call
        /// would fail on its first Add and leave that map partly filled. The rebuild is not atomic,
        /// so a reader running at the same moment can see a map that is empty or only half built.
        /// </summary>
        public static void InitDictionaryCollections()
        {
            LanguageDic.Clear();
            LanguageDic.Add("English", "EN");
            LanguageDic.Add("Japanese", "JA");
            LanguageDic.Add("German", "DE");
            LanguageDic.Add("Hebrew", "HE");
            LanguageDic.Add("Bulgarian", "BG");
            LanguageDic.Add("Chinese", "ZH");
            LanguageDic.Add("Chinese(traditional)", "ZF");
            LanguageDic.Add("Croatian", "HR");
            LanguageDic.Add("Czech", "CS");
            LanguageDic.Add("Danish", "DA");
            LanguageDic.Add("Dutch", "NL");
            LanguageDic.Add("Finnish", "FI");
            LanguageDic.Add("French", "FR");
            LanguageDic.Add("Greek", "EL");
            LanguageDic.Add("Hungarian", "HU");
            LanguageDic.Add("Italian", "IT");
            LanguageDic.Add("Korean", "KO");
            LanguageDic.Add("Norwegian", "NO");
            LanguageDic.Add("Polish", "PL");
            LanguageDic.Add("Portuguese", "PT");
            LanguageDic.Add("Romanian", "RO");
            LanguageDic.Add("Russian", "RU");
            LanguageDic.Add("Slovakian", "SK");
            LanguageDic.Add("Slovene", "SL");
            LanguageDic.Add("Spanish", "ES");
            LanguageDic.Add("Swedish", "SV");
            LanguageDic.Add("Thai", "TH");
            LanguageDic.Add("Turkish", "TR");

            // An entry whose value is null names a resource type that has no properties class in
            // this table.
            RcType2Properties.Clear();
            RcType2Properties.Add("Email", "ResourcesProperties.EmailProperties");
            RcType2Properties.Add("MSMQ", "ResourcesProperties.MSMQProperties");
            RcType2Properties.Add("JMS", "ResourcesProperties.JMSProperties");
            RcType2Properties.Add("WebSphereMQ", "ResourcesProperties.WebSphereMQProperties");
            RcType2Properties.Add("HTTP", "ResourcesProperties.HttpProperties");
            RcType2Properties.Add("Domino", "ResourcesProperties.DominoProperties");
            RcType2Properties.Add("FTP", "ResourcesProperties.FTPProreties");
            RcType2Properties.Add("System i", "ResourcesProperties.System_iProperties");
            RcType2Properties.Add("Web Services Client", "ResourcesProperties.WS_ClientProperties");
            RcType2Properties.Add("SAP B1 2004", "ResourcesProperties.SAP_B1_2004Properties");
            RcType2Properties.Add("SAP B1 2005", "ResourcesProperties.SAP_B1_2004Properties");
            RcType2Properties.Add("W4", "ResourcesProperties.W4Properties");
            RcType2Properties.Add("SAP R3", null);
            RcType2Properties.Add("SAP B1 2007", null);
            RcType2Properties.Add("Salesforce", "ResourcesProperties.SalesForceProperties");
            RcType2Properties.Add("Notes DB", "ResourcesProperties.NotesDBProperties");
            RcType2Properties.Add("JDEdwards", "ResourcesProperties.JDEdwardsProperties");
            RcType2Properties.Add("HL7", "ResourcesProperties.HL7Properties");
            RcType2Properties.Add("iBOLT Server", "ResourcesProperties.iBoltServerProperties");
            RcType2Properties.Add("LDAP", "ResourcesProperties.LDAPProperties");
            RcType2Properties.Add("SAP A1", null);
            RcType2Properties.Add("Dynamics CRM", "ResourcesProperties.DynamicsCRMProperties");
            RcType2Properties.Add("Exchange 2007", "ResourcesProperties.Exchange2007Properties");
            RcType2Properties.Add("SharePoint", "ResourcesProperties.SharePointProperties");
            RcType2Properties.Add("SAP B1 88", null);
            RcType2Properties.Add("Database", null);
            RcType2Properties.Add("Web Services Server", "ResourcesProperties.WS_ServerProperties");
            RcType2Properties.Add("UDDI Server", "ResourcesProperties.UDDIServerProperties");
            RcType2Properties.Add("Google", "ResourcesProperties.GoogleProperties");


            // The IDs are not contiguous, and three types sit far above the rest: Database at
            // 10000, Web Services Server at 9000 and UDDI Server at 9001.
            RcType2ID.Clear();
            RcType2ID.Add("Domino", 104);
            RcType2ID.Add("Email", 106);
            RcType2ID.Add("FTP", 109);
            RcType2ID.Add("HTTP", 110);
            RcType2ID.Add("System i", 111);
            RcType2ID.Add("JMS", 115);
            RcType2ID.Add("WebSphereMQ", 117);
            RcType2ID.Add("MSMQ", 118);
            RcType2ID.Add("Web Services Client", 121);
            RcType2ID.Add("SAP B1 2004", 128);
            RcType2ID.Add("SAP B1 2005", 133);
            RcType2ID.Add("W4", 134);
            RcType2ID.Add("SAP R3", 140);
            RcType2ID.Add("SAP B1 2007", 141);
            RcType2ID.Add("Salesforce", 143);
            RcType2ID.Add("Notes DB", 144);
            RcType2ID.Add("JDEdwards", 145);
            RcType2ID.Add("HL7", 149);
            RcType2ID.Add("iBOLT Server", 150);
            RcType2ID.Add("Google", 151);
            RcType2ID.Add("LDAP", 152);
            RcType2ID.Add("SAP A1", 153);
            RcType2ID.Add("Dynamics CRM", 156);
            RcType2ID.Add("Exchange 2007", 157);
            RcType2ID.Add("SharePoint", 159);
            RcType2ID.Add("SAP B1 88", 160);
            RcType2ID.Add("Database", 10000);
            RcType2ID.Add("Web Services Server", 9000);
            RcType2ID.Add("UDDI Server", 9001);


            // The map only goes one way, so finding the display name for an identifier means
            // scanning the values.
            EncodingDic.Clear();
            EncodingDic.Add("West European", "ISO_8859_1");
            EncodingDic.Add("Central and East European", "ISO_8859_2");
            EncodingDic.Add("South European", "ISO_8859_3");
            EncodingDic.Add("North European", "ISO_8859_4");
            EncodingDic.Add("Cyrillic (ISO)", "ISO_8859_5");
            EncodingDic.Add("Arabic", "ISO_8859_6");
            EncodingDic.Add("Greek", "ISO_8859_7");
            EncodingDic.Add("Hebrew", "ISO_8859_8");
            EncodingDic.Add("Turkish", "ISO_8859_9");
            EncodingDic.Add("Thai", "ISO_8859_11");
            EncodingDic.Add("US_ASCII", "US_ASCII");
            EncodingDic.Add("Unicode(UTF_8)", "UTF_8");
            EncodingDic.Add("Japanese (Shift_JIS)", "Shift_JIS");
            EncodingDic.Add("Japanese (EUC_JP)", "EUC_JP");
            EncodingDic.Add("Japanese (ISO_2022_JP)", "ISO_2022_JP");
            EncodingDic.Add("Korean (EUC_KR)", "EUC_KR");
            EncodingDic.Add("Chinese (GB2312)", "GB2312");
            EncodingDic.Add("Taiwanese (Big5)", "Big5");
            EncodingDic.Add("Cyrillic (Windows)", "windows_1251");
            EncodingDic.Add("Unicode(UTF_16)", "UTF_16");
        }
        #endregion
    }
}
