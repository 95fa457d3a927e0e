/*
 * Asks the update server which download applies to a product. Initialize builds a query string
 * from registry values, reads the server page through HttpService.ReadPage, and copies tagged
 * fields from it into the fields that the getters return. Each value sits between markers of the
 * form <$NAME$>value<$/NAME$>. The getters return 0 or empty strings until Initialize has parsed a
 * page, and Initialize succeeds only when the page held a non-empty URL_DOWNLOAD value.
 */
using System;
using Microsoft.Win32;
using EvriLor.Update.UpdateControl.Core;
using EvriLor.Update.UpdateControl.Util;

namespace EvriLor.Update.UpdateControl.Protocol.Http
{
    class UpdateInfoPage
    {
        int m_code = 0;

        readonly string PARSER_CODE = "CODE";
        readonly string PARSER_PRODUCT = "PRODUCT";
        readonly string PARSER_URL_DOWNLOAD = "URL_DOWNLOAD";
        readonly string PARSER_CONNECT_TYPE = "CONNECT_TYPE";
        readonly string PARSER_ID = "ID";

        readonly string REG_KEY_LASTUPDATE = "LastUpdate";
        readonly string REG_KEY_PRODUCTVERSION = "ProductVersion";
        readonly string REG_KEY_PIDKEY = "Pidkey";

        readonly string DEFAULT_SERVER_PARAM_PRODUCT = "Torrolix";

        string m_product = "";
        string m_urlDownload = "";
        string m_connectType = "";
        string m_id = "";

        public UpdateInfoPage()
        {
        }

        ~UpdateInfoPage()
        {
        }

        /// <summary>
        /// Returns false for an empty server URL, an empty or unreadable page, or a page with no
        /// download URL. An empty product is replaced by the default product constant, and the
        /// query is appended directly to urlServer.
        /// </summary>
        public bool Initialize(string urlServer, string product)
        {
            if (urlServer.Length == 0)
            {
                return false;
            }

            if (product.Length == 0)
            {
                product = DEFAULT_SERVER_PARAM_PRODUCT;
            }

            string page = HttpService.ReadPage(urlServer + GetServerParameter(product));

            if (page.Length == 0)
            {
                return false;
            }

            PageParsing(page);

            if (m_urlDownload.Length == 0)
            {
                return false;
            }

            return true;
        }

        public int GetCode()
        {
            return m_code;
        }

        public string GetProduct()
        {
            return m_product;
        }

        public string GetUrlDownload()
        {
            return m_urlDownload;
        }

        public string GetConnectType()
        {
            return m_connectType;
        }

        public string GetID()
        {
            return m_id;
        }

        /// <summary>
        /// Reads LastUpdate from the update key, and ProductVersion and Pidkey from the product's
        /// key, each opened through RegistryConfig.OpenUpdateHKLM. A missing key or value leaves
        /// that parameter empty, for example
        /// "?product=P&amp;pidkey=&amp;productversion=&amp;lastupdate=".
        /// </summary>
        private string GetServerParameter(string product)
        {
            string lastupdate = "";
            string productVersion = "";
            string pidkey = "";

            RegistryKey key = null;
            RegistryConfig.OpenUpdateHKLM(ref key);

            if (key != null)
            {
                object value = key.GetValue(REG_KEY_LASTUPDATE);
                if (value != null)
                {
                    lastupdate = value.ToString();
                }

                key.Close();
            }

            RegistryConfig.OpenUpdateHKLM(ref key, product);

            if (key != null)
            {
                object value = key.GetValue(REG_KEY_PRODUCTVERSION);
                if (value != null)
                {
                    productVersion = value.ToString();
                }

                value = key.GetValue(REG_KEY_PIDKEY);
                if (value != null)
                {
                    pidkey = value.ToString();
                }

                key.Close();
            }

            return string.Format("?product={0}&pidkey={1}&productversion={2}&lastupdate={3}", product, pidkey, productVersion, lastupdate);
        }

        private void PageParsing(string page)
        {
            // A missing or non-numeric CODE leaves m_code at 0.
            int.TryParse(GetValue(page, PARSER_CODE), out m_code);
            m_product = GetValue(page, PARSER_PRODUCT);
            m_urlDownload = GetValue(page, PARSER_URL_DOWNLOAD);
            m_connectType = GetValue(page, PARSER_CONNECT_TYPE);
            m_id = GetValue(page, PARSER_ID);
        }

        /// <summary>
        /// Returns the text between the first start marker and the next end marker after it, or an
        /// empty string if either marker is missing. Example: for keyName "ID" and page
        /// "x&lt;$ID$&gt;42&lt;$/ID$&gt;y", the start marker is at 1, the value begins at 7 and the
        /// end marker is at 9, so the result is "42".
        /// </summary>
        private string GetValue(string page, string keyName)
        {
            string keyStartName = string.Format("<${0}$>", keyName);
            string keyEndName = string.Format("<$/{0}$>", keyName);
            int indexStart = page.IndexOf(keyStartName);
            // Searching for the end marker only after the start marker stops an earlier stray end
            // marker from matching.
            int indexEnd   = indexStart < 0 ? -1 : page.IndexOf(keyEndName, indexStart + keyStartName.Length);

            if (0 <= indexStart && indexStart < indexEnd)
            {
                indexStart = indexStart + keyStartName.Length;
                return page.Substring(indexStart, indexEnd - indexStart);
            }
            else
            {
                return "";
            }
        }
    }
}
