/*
 * Reads an optional XML settings file into a DataSet and exposes one value as WebSite. Only one
 * table with one row is accepted, and that row's second column is taken; a missing file, another
 * shape or any read failure leaves WebSite null.
 */
using System;
using System.IO;
using System.Data;

namespace ApplicationPlugins
{
    public class CShowMyIpConfig
    {
        public struct ConfigStruct
        {
            public string WebSite;
        }
        #region Variables
        /// <summary>
        /// The constructor always replaces this initial value before any read.
        /// </summary>
        string fileName = "http://www.whatismyip.org/";
        ConfigStruct config = new ConfigStruct();
        #endregion

        #region Constructeur
        public CShowMyIpConfig(string fileName)
        {
            this.fileName = fileName;
            if (File.Exists(this.fileName))
            {
                try
                {
                    DataSet ds = new DataSet();
                    ds.ReadXml(fileName);
                    if (ds != null && ds.Tables.Count == 1 && ds.Tables[0].Rows.Count == 1)
                    {
                        config.WebSite = ds.Tables[0].Rows[0][1].ToString();
                    } 
                }
                catch (Exception)
                {
                    
                }
            }
        } 
        #endregion
       

        #region Properties
        /// <summary>
        /// Returns a copy of the struct, so changing its field leaves this object unchanged.
        /// </summary>
        public ConfigStruct Config { get { return this.config; } } 
        #endregion
    }
}
