/*
 * Declares an empty public class whose parameterless constructor does nothing.
 */
using Microsoft.Build.Utilities;
using Microsoft.Build.Framework;

namespace ibDataMapperGenerate.Classes.CreateUniPaas
{
  public class DataSource_Index_Logic
  {

    /// <summary>
    /// creates class
    /// </summary>
    public DataSource_Index_Logic()
    {
    }

  }
}
