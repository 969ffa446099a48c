/*
 * Checks a signed license key text and exposes its fields through read-only properties. All the
 * work happens in the constructor. It cuts the XML out of the surrounding text, loads an RSA
 * public key from an embedded resource and verifies the XML digital signature, and only then reads
 * values by XPath under the root element. A failing step sets Status to an error text and returns
 * with IsValid false. A valid signature sets IsValid true, and Installable becomes true only after
 * every field has parsed and the install deadline has not passed.
 */
using System;
using System.IO;
using System.Xml;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;

namespace BelsaVel.KeyCodes
{
    public class KeyReader
    {
        private bool _IsValid;
        private String _RegisteredTo;
        private int _ScheduleableUsers;
        private Boolean _FeatureWebInterface;
        /// <summary>
        /// Declared as Object so that it holds null when the key has no Expires element, and a
        /// boxed DateTime otherwise.
        /// </summary>
        private Object _Expires;
        private Boolean _FeatureQuickBooksInterface;
        private Boolean _FeaturePeachTreeInterface;
        private String _status;
        private DateTime _Generated;
        private DateTime _InstallableUntil;
        private Boolean _Installable;
        private double _SchemaVersion;

        public String RegisteredTo
        {
            get { return _RegisteredTo; }
        }
        public String Status
        {
            get { return _status; }
        }
        public int ScheduleableUsers
        {
            get { return _ScheduleableUsers; }
        }
        public Boolean FeatureWebInterface
        {
            get { return _FeatureWebInterface; }
        }
        public Boolean FeatureQuickBooksInterface
        {
            get { return _FeatureQuickBooksInterface; }
        }
        public Boolean FeaturePeachTreeInterface
        {
            get { return _FeaturePeachTreeInterface; }
        }
        public Boolean IsValid
        {
            get { return _IsValid; }
        }
        public DateTime Generated
        {
            get { return _Generated; }
        }
        public Object Expires
        {
            get { return _Expires; }
        }
        public DateTime InstallableUntil
        {
            get { return _InstallableUntil; }
        }
        public Boolean Installable
        {
            get { return _Installable; }
        }
        public double SchemaVersion
        {
            get { return _SchemaVersion; }
        }

        public KeyReader(String Key)
        {
            _IsValid = false;
            _FeatureWebInterface = false;
            _FeatureQuickBooksInterface = false;
            _FeaturePeachTreeInterface = false;
            _Installable = false;

            // The default root name is replaced by the full-license root whenever that name
            // appears anywhere in the text.
            string sRootName = "GarroNexLiteLicenseKey";
            if (Key.Contains("GarroNexLicenseKey"))
                sRootName = "GarroNexLicenseKey";

            //grab the possibly dirty license key from disk and strip off anything that
            //is for a diffeent license key type and get rid of the cr's
            int startpos = Key.IndexOf("<?xml version=\"1.0\" encoding=\"utf-16\" standalone=\"yes\"?>");
            // startpos finds only the exact UTF-16 declaration text, and endpos finds the first
            // closing root tag. The check below rejects text where either is missing or where the
            // tag comes before the declaration.
            int endpos = Key.IndexOf("</" + sRootName + ">");
            if (endpos == -1 || startpos == -1 || endpos < startpos)
            {
                _IsValid = false;
                _status = "Error: could not find license XML in text.";
                return;
            }
            // The length runs through the end of the closing tag. For example, with startpos 10,
            // endpos 500 and a tag of length 20, it takes 510 characters, from offset 10 to offset
            // 519.
            Key = Key.Substring(startpos, endpos + ("</" + sRootName + ">").Length - startpos);



            //load the public key in from embedded resource
            System.IO.Stream res = null;
            string sPublicKeyXML = string.Empty;
            try
            {
                // A missing resource leaves res null, so the StreamReader constructor throws and
                // the catch below reports it.
                res = typeof(KeyReader).Assembly.GetManifestResourceStream("Generator.pubkey.xml");
                StreamReader sr = new StreamReader(res);
                sPublicKeyXML = sr.ReadToEnd();
                sr.Close();

            }
            catch (System.Exception e)
            {
                _IsValid = false;
                _status = "Error: could not import public key. " + e.Message + "\r\n" + e.InnerException;
                return;
            }

            //RSA provider with public key
            System.Security.Cryptography.RSACryptoServiceProvider rsaKey = new System.Security.Cryptography.RSACryptoServiceProvider();
            // The XML holds only the public key, which is enough to verify a signature but not to
            // create one.
            rsaKey.FromXmlString(sPublicKeyXML);

            //load the licence key data into an XMLDoc
            System.Xml.XmlDocument xDsig = new System.Xml.XmlDocument();
            // A null resolver stops LoadXml from fetching any external DTD or entity that the key
            // text refers to.
            xDsig.XmlResolver = null;
            try
            {

                xDsig.LoadXml(Key);
            }
            catch (System.Exception e)
            {
                _IsValid = false;
                _status = "Error: exception in LoadXml:\r\n." + e.Message + "\r\n" + e.InnerException;
                return;
            }

            //load the signed xmldoc into a SignedXML object
            System.Security.Cryptography.Xml.SignedXml SignedDoc = new System.Security.Cryptography.Xml.SignedXml(xDsig);

            //locate the signature node in the XMLDoc and load it into signedxml object
            System.Xml.XmlNode sigElement;
            try
            {

                // Takes the first Signature element in the XML-DSig namespace. If it is missing or
                // malformed, the load throws and ends in the catch below.
                sigElement = xDsig.GetElementsByTagName("Signature", System.Security.Cryptography.Xml.SignedXml.XmlDsigNamespaceUrl)[0];
                SignedDoc.LoadXml((System.Xml.XmlElement)sigElement);
            }
            catch (System.Exception e)
            {
                _IsValid = false;
                _status = "Error: no signature found." + e.Message + "\r\n" + e.InnerException;
                return;
            }

            //check the signaturesignedxml object
            if (!SignedDoc.CheckSignature(rsaKey))
            {
                _IsValid = false;
                _status = "Error: Signature not valid, key has been tampered with.";
                return;
            }
            //if here the key's signature is valid, the key has not been tampered with
            _IsValid = true;
            //Now read data into internal variables
            try
            {
                 

                // Each path is absolute from the root. A missing element makes SelectSingleNode
                // return null, so InnerText throws and the catch resets IsValid to false.
                _SchemaVersion = XmlConvert.ToDouble(xDsig.SelectSingleNode("/" + sRootName + "/SchemaVersion").InnerText);
                 
                _RegisteredTo = xDsig.SelectSingleNode("/" + sRootName + "/RegisteredTo").InnerText;
                _ScheduleableUsers = XmlConvert.ToInt32(xDsig.SelectSingleNode("/" + sRootName + "/TotalScheduleableUsers").InnerText);
                // Dates are read as local time so they can be compared with DateTime.Now below.
                _Generated = XmlConvert.ToDateTime(xDsig.SelectSingleNode("/" + sRootName + "/Created").InnerText, XmlDateTimeSerializationMode.Local);
                _InstallableUntil = XmlConvert.ToDateTime(xDsig.SelectSingleNode("/" + sRootName + "/InstallableUntil").InnerText, XmlDateTimeSerializationMode.Local);

                if (xDsig.SelectSingleNode("/" + sRootName + "/Expires") != null)
                    _Expires = XmlConvert.ToDateTime(xDsig.SelectSingleNode("/" + sRootName + "/Expires").InnerText, XmlDateTimeSerializationMode.Local);
                else
                    _Expires = null;

                _FeatureQuickBooksInterface = XmlConvert.ToBoolean(xDsig.SelectSingleNode("/" + sRootName + "/FeatureQuickBooksInterface").InnerText);
                _FeatureWebInterface = XmlConvert.ToBoolean(xDsig.SelectSingleNode("/" + sRootName + "/FeatureWebBrowserInterface").InnerText);



                // An expired deadline leaves IsValid true but Installable false, and the
                // FeaturePeachTreeInterface flag is then never read.
                if (DateTime.Now > _InstallableUntil)
                {
                    _Installable = false;
                    _status = "Error: Installation key has expired.";
                    return;
                }

                // The element is read only for schema versions above 1.1. For example, 1.1 leaves
                // the flag false, while 1.2 reads it and fails if the element is missing.
                if (_SchemaVersion > 1.1)
                    _FeaturePeachTreeInterface = XmlConvert.ToBoolean(xDsig.SelectSingleNode("/" + sRootName + "/FeaturePeachTreeInterface").InnerText);

                _Installable = true;
            }
            catch (System.Exception e)
            {
                // Any parse failure after a good signature also marks the key invalid, not just
                // uninstallable.
                _IsValid = false;
                _status = "Error: Signature not valid - exception processing fields:\r\n." + e.Message + "\r\n" + e.InnerException;
                return;
            }


        }


    }
}
