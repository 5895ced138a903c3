/*
 * Verifies and parses a signed license key entirely inside the constructor, then exposes the
 * results through read-only properties. The text is first cut down to the XML between the
 * declaration and the closing root tag. The RSA public key is read from an embedded assembly
 * resource, and the first XML digital signature element is checked against it. Fields are read
 * only after the signature verifies. Any failure sets IsValid to false, records a message in
 * Status and returns early.
 */
using System;
using System.IO;
using System.Xml;
using System.Security.Cryptography; //CspParameters, RSACrytoServiceProvider
using System.Security.Cryptography.Xml; //XmlDsigEnvelopedSignatureTransform, SignedXml
using System.Text; //encoding

namespace BelsaVel.KeyCodes
{
    /// <summary>
    /// Represents a parsed key
    /// </summary>
    public class KeyReader
    {
        /// <summary>
        /// Set true as soon as the signature verifies, and cleared again only if reading a field
        /// throws; an expired installation window leaves it true.
        /// </summary>
        private bool _IsValid;
        private string _RegisteredTo;
        private int _ScheduleableUsers;
        private bool _FeatureWebInterface;
        /// <summary>
        /// Holds a boxed DateTime when the key carries an Expires element, or null when it does
        /// not; Generate in KeyGen leaves that element out when the expiry date equals the day the
        /// key was made.
        /// </summary>
        private object _Expires;
        private bool _FeatureQuickBooksInterface;
        private bool _FeaturePeachTreeInterface;
        /// <summary>
        /// Holds the error message for each failure path; the constructor assigns it nowhere else.
        /// </summary>
        private string _status;
        private DateTime _Generated;
        private DateTime _InstallableUntil;
        /// <summary>
        /// True only when every required field parsed and the current time is still before
        /// InstallableUntil.
        /// </summary>
        private bool _Installable;
        private double _SchemaVersion;

        public string RegisteredTo
        {
            get{
                return _RegisteredTo;
            }
        }
        public string Status
        {
            get{
                return _status;
            }

        }

        public int ScheduleableUsers
        {
            get{
                return _ScheduleableUsers;
            }
        }
            public bool FeatureWebInterface
        {
            get{
                return _FeatureWebInterface;
            }

        }
                    public bool FeatureQuickBooksInterface
        {
            get{
                return _FeatureQuickBooksInterface;
            }

        }
        public bool FeaturePeachTreeInterface
        {
            get{
                return _FeaturePeachTreeInterface;
            }

        }
 
        public bool IsValid
        {
            get{
                return _IsValid;
            }
        }

        public DateTime Generated
        {
            get{
                return _Generated;
            }
        }

        public object Expires
        {
            get{
                return _Expires;
            }

        }
        public DateTime InstallableUntil
        {
            get{
                return _InstallableUntil;
            }

        }

        public bool Installable
        {
            get{
                return _Installable;
            }

        }

        public double SchemaVersion
        {
            get{
                return _SchemaVersion;
            }
        }


        public KeyReader(string Key)
        {
            //set defaults (initialize)
            _IsValid=false;
            _FeatureWebInterface=false;
            _FeatureQuickBooksInterface=false;
            _FeaturePeachTreeInterface=false;
            _Installable=false;

            //remove any garbage from file before or after xml
            int startOfXMLInFile=Key.IndexOf("<?xml version=\"1.0\" encoding=\"utf-16\" standalone=\"yes\"?>");
            int endOfXMLInFile=Key.IndexOf("</AyaNovaLicenseKey>");
            // Both markers must exist with the end after the start. The Substring below keeps
            // everything through the closing tag, which is 20 characters long: with the
            // declaration at 10 and the closing tag at 500, the length is 500 + 20 - 10 = 510.
            if(endOfXMLInFile==-1 || startOfXMLInFile==-1 || endOfXMLInFile<startOfXMLInFile){
                    _IsValid=false;
                    _status="Error: could not find license XML in text.";
                    return;
            }

            //new string containing only the license xml
            Key=Key.Substring(startOfXMLInFile,endOfXMLInFile+"</AyaNovaLicenseKey>".Length - startOfXMLInFile);

            //get the public key embedded as a file resource 
            System.IO.Stream s = null;
            string publicKey=string.Empty;
            // When the resource is missing, GetManifestResourceStream returns null and the
            // StreamReader constructor throws, which lands in the catch below.
            try
            {
                // Gets the file stream by specifying the path.
                    s =typeof(KeyReader).Assembly.GetManifestResourceStream("Generator.pubkey.xml");

                // Opens the stream and read it back.
                StreamReader sr = new StreamReader(s);
                publicKey=sr.ReadToEnd();
                sr.Close();

            }
            catch(Exception e)
            {
                _IsValid=false;
                _status="Error: could not import public key. " + e.Message + "\r\n" +e.InnerException;
                return;
            }

            //import the public key
            RSACryptoServiceProvider rcsp=new RSACryptoServiceProvider();
            // FromXmlString takes the RSAKeyValue XML form, and a public key alone is enough
            // because the key is only used to verify.
            rcsp.FromXmlString(publicKey);

            //load the xml into an xmldocument
            XmlDocument sanitatedPublicKey=new XmlDocument();
            // A null resolver keeps LoadXml from resolving external DTDs or entities that the key
            // text refers to.
            sanitatedPublicKey.XmlResolver=null;
            try
            {
                sanitatedPublicKey.LoadXml(Key);                        
            }
            catch(Exception e)
            {
                _IsValid=false;
                _status="Error: exception in LoadXml:\r\n." + e.Message + "\r\n" +e.InnerException;
                return;
            }        
           
            // SignedXml is bound to the whole document so that the enveloped-signature transform
            // recorded in the signature can remove the Signature element before digesting,
            // matching how Generate signed it.
            SignedXml _s=new SignedXml(sanitatedPublicKey);
            //find the first <signature> element
            XmlNode node;
            try
            {
                // Only the first Signature element in the XML-DSig namespace is used; when there
                // is none, the lookup or LoadXml throws and the catch below handles it.
                node=sanitatedPublicKey.GetElementsByTagName("Signature","http://www.w3.org/2000/09/xmldsig#")[0];
                _s.LoadXml((XmlElement) node);
            }
            catch(Exception e)
            {
                _IsValid=false;
                _status="Error: no signature found." + e.Message + "\r\n" +e.InnerException;
                return;
            }

            //check the signature of this data
            if(!_s.CheckSignature(rcsp)) //this is the key fingerprint
            {
                // CheckSignature recomputes the digest of the referenced content and verifies the
                // RSA signature with the embedded public key, so editing any signed element makes
                // it fail.
                _IsValid=false;
                _status="Error: Signature not valid, key has been tampered with.";
                return;
            }    
            //all is well, read the key
            else{
                _IsValid=true;
                //now read the data, if any error, set it not valid!
                try
                {
                    // SelectSingleNode returns null for a missing element, so the InnerText access
                    // throws and the catch marks the key invalid; XmlConvert throws in the same
                    // way on a malformed number, date or boolean.
                    _SchemaVersion=System.Xml.XmlConvert.ToDouble(sanitatedPublicKey.SelectSingleNode("/AyaNovaLicenseKey/SchemaVersion").InnerText);
                    _RegisteredTo=sanitatedPublicKey.SelectSingleNode("/AyaNovaLicenseKey/RegisteredTo").InnerText;
                    _ScheduleableUsers=System.Xml.XmlConvert.ToInt32(sanitatedPublicKey.SelectSingleNode("/AyaNovaLicenseKey/TotalScheduleableUsers").InnerText);
                    _Generated=System.Xml.XmlConvert.ToDateTime(sanitatedPublicKey.SelectSingleNode("/AyaNovaLicenseKey/Created").InnerText);
                    _InstallableUntil=System.Xml.XmlConvert.ToDateTime(sanitatedPublicKey.SelectSingleNode("/AyaNovaLicenseKey/InstallableUntil").InnerText);

                    // this element is now optional:
                    if(sanitatedPublicKey.SelectSingleNode("/AyaNovaLicenseKey/Expires") != null)
                    {
                        _Expires=System.Xml.XmlConvert.ToDateTime(sanitatedPublicKey.SelectSingleNode("/AyaNovaLicenseKey/Expires").InnerText); 
                    }
                    else
                    {
                        _Expires = null;
                    }
                    _FeatureQuickBooksInterface = System.Xml.XmlConvert.ToBoolean(sanitatedPublicKey.SelectSingleNode("/AyaNovaLicenseKey/FeatureQuickBooksInterface").InnerText);
                    _FeatureWebInterface =System.Xml.XmlConvert.ToBoolean(sanitatedPublicKey.SelectSingleNode("/AyaNovaLicenseKey/FeatureWebBrowserInterface").InnerText);
                    //confirm that installation key isn't expired
                    if(System.DateTime.Now>_InstallableUntil){
                        // This compares against the current time, not today's date. Generate
                        // defaults InstallableUntil to midnight seven days ahead, so a key made on
                        // day 0 stops installing from the first moment of day 7. Returning here
                        // skips the PeachTree read, which leaves that flag false while IsValid
                        // stays true.
                        _Installable=false;
                        _status="Error: Installation key has expired.";
                        return;
                    }

                    // The PeachTree element is read only for schema versions above 1.1, and older
                    // keys keep the false default; Generate writes version 3, which takes this
                    // branch.
                    if(_SchemaVersion>1.1){
                        _FeaturePeachTreeInterface = System.Xml.XmlConvert.ToBoolean(sanitatedPublicKey.SelectSingleNode("/AyaNovaLicenseKey/FeaturePeachTreeInterface").InnerText);
                    }
                    // Made it all the way to the end so it must be valid
                    _Installable=true;
                }
                catch(Exception e)
                {
                    // A parse failure here revokes the validity set at the signature check, even
                    // though the signature itself verified.
                    _IsValid=false;
                    _status="Error: Signature not valid - exception processing fields:\r\n." + e.Message + "\r\n" +e.InnerException;
                    return;
                }
            }
        }//eof ctor
    }

}
