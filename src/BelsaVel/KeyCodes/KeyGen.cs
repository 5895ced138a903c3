using System;
using System.IO;
using System.Xml;
using System.Security.Cryptography; //CspParameters, RSACrytoServiceProvider
using System.Security.Cryptography.Xml; //XmlDsigEnvelopedSignatureTransform, SignedXml
using System.Text; //encoding

namespace BelsaVel.KeyCodes
{
    
    /// <summary>
    /// Builds a signed license key.
    /// </summary>
    public class KeyGen
    {
        private string _RegisteredTo;
        private int _ScheduleableUsers;
        private bool _FeatureWebInterface;
        private DateTime _Expires;
        private bool _FeatureQuickBooksInterface;
        private bool _FeaturePeachTreeInterface;
        private DateTime _InstallableUntil;
        public KeyGen()
    	{
            _FeatureWebInterface = false; //off by default
            _FeatureQuickBooksInterface = false; //off by default
            // Today is the marker for a permanent key. Generate leaves out the Expires element
            // when the expiry date equals the current date, so the reader then reports Expires as
            // null.
            _Expires = DateTime.Today; //permanent (no expirey date) don't generate the setting unless it's a non-today value
            // This is the install deadline the reader checks against the current time. By default
            // it falls seven days after the key object is built.
            _InstallableUntil=DateTime.Today.AddDays(7); //one week from today
        }//eof ctor
        public string RegisteredTo
        {
            set{
                _RegisteredTo=value;
            }
            get{
                return _RegisteredTo;
            }

        }
        public int ScheduleableUsers
        {
            set{
                _ScheduleableUsers=value;
            }
            get{
                return _ScheduleableUsers;
            }

        }
      public bool FeatureWebInterface
        {
            set{
                _FeatureWebInterface=value;
            }
            get{
                return _FeatureWebInterface;
            }

        }
        public DateTime Expires
        {
            set{
                    _Expires=value;
            }
            get{
                return _Expires;
            }

        }
        public DateTime InstallableUntil
        {
            set{
                    _InstallableUntil=value;
            }
            get{
                return _InstallableUntil;
            }

        }
        public bool FeatureQuickBooksInterface
        {
            set{
                _FeatureQuickBooksInterface=value;
            }
            get{
                return _FeatureQuickBooksInterface;
            }

        }
        public bool FeaturePeachTreeInterface
        {
            set{
                _FeaturePeachTreeInterface=value;
            }
            get{
                return _FeaturePeachTreeInterface;
            }

        }

        /// <summary>
        /// Builds the license XML, signs the whole document with the RSA key from the machine key
        /// container, and returns the signed XML as text. Any failure after the required-field
        /// check comes back as the returned string rather than as an exception.
        /// </summary>
        public string Generate()
        {

            //check requirements
            if(_RegisteredTo==null || _RegisteredTo=="" ){
                throw new ArgumentException("RegisteredTo is required","RegisteredTo");
            }

            StringBuilder sb=new StringBuilder();
            XmlTextWriter xw=new XmlTextWriter(new StringWriter(sb));
            xw.Formatting=Formatting.Indented;

            // Passing true makes the declaration carry standalone="yes". Together with the UTF-16
            // encoding the StringWriter reports, this produces the exact declaration the reader
            // searches for, so both must stay as they are.
            xw.WriteStartDocument(true); //xml declaration on
            // The reader reads the PeachTree flag only when the schema version is above 1.1, so
            // the value 3 makes that flag count.
            double schemaVersion=3;
            xw.WriteStartElement("AyaNovaLicenseKey");
                xw.WriteElementString("SchemaVersion", System.Xml.XmlConvert.ToString(schemaVersion)); 
                // Stamped at generation time. The reader returns it as Generated.
                xw.WriteElementString("Created",  System.Xml.XmlConvert.ToString(System.DateTime.Now));
                xw.WriteElementString("RegisteredTo", _RegisteredTo); 
                xw.WriteElementString("InstallableUntil", System.Xml.XmlConvert.ToString(_InstallableUntil));
              
                xw.WriteElementString("TotalScheduleableUsers",  System.Xml.XmlConvert.ToString(_ScheduleableUsers));
                //only write out if it's not supposed to be permanent
                //check only the date portion
                if(!System.DateTime.Today.Date.Equals(_Expires.Date)){
                    xw.WriteElementString("Expires", System.Xml.XmlConvert.ToString(_Expires.Date)); 
                }
                xw.WriteElementString("FeatureWebBrowserInterface", System.Xml.XmlConvert.ToString(_FeatureWebInterface)); 
                xw.WriteElementString("FeatureQuickBooksInterface",  System.Xml.XmlConvert.ToString(_FeatureQuickBooksInterface));            
                xw.WriteElementString("FeaturePeachTreeInterface",  System.Xml.XmlConvert.ToString(_FeaturePeachTreeInterface)); 
                //end
            xw.WriteEndElement();
            xw.WriteEndDocument();
            xw.Flush();
            xw.Close();
            //-----signing the xml-----
            //we have the raw key, now sign it
            XmlDocument doc=new XmlDocument();
            // Reparsing the text written above gives the signer a DOM. A parse failure returns the
            // message plus the raw XML instead of throwing.
            try
            {
                doc.LoadXml(sb.ToString());                        
            }
            catch(Exception ex)
            {
                return (ex.Message +":\r\n\r\n" + sb.ToString());
            }

            // Create a new CspParameters object to specify
            // a key container.
            System.Security.Cryptography.CspParameters cspParams = new CspParameters(1); // PROV_RSA_FULL
            // Uses the machine-wide key store, so the same container is shared by every account on
            // this host.
            cspParams.Flags=CspProviderFlags.UseMachineKeyStore;
            cspParams.KeyContainerName = "AyaNovaLicenseContainer";
            // Key number 2 selects the container's signature key.
            cspParams.KeyNumber=2;

            // Any signing failure, such as a missing container or missing rights, returns the
            // message followed by the unsigned XML.
            try
            {   
                            
                // Create a new RSA signing key and save it in the container. 
                RSACryptoServiceProvider rsaKey = new RSACryptoServiceProvider(cspParams);
                // Create a SignedXml object.
                SignedXml signedXml = new SignedXml(doc);

                // Add the key to the SignedXml document.  
                signedXml.SigningKey = rsaKey;

                //set the cannonicalizationmethod
                signedXml.SignedInfo.CanonicalizationMethod="http://www.w3.org/TR/2001/REC-xml-c14n-20010315";

                // Create a reference to be signed
                Reference reference = new Reference("");
                // Add an enveloped transformation to the reference.
                reference.AddTransform(new XmlDsigEnvelopedSignatureTransform(false));
                // Add the reference to the SignedXml object.
                signedXml.AddReference(reference);

                // Compute the signature.
                signedXml.ComputeSignature();
                            
                // Get the XML representation of the signature and save
                // it to an XmlElement object.
                XmlElement xmlDigitalSignature = signedXml.GetXml();

                // Append the element to the XML document.
                doc.DocumentElement.AppendChild(doc.ImportNode(xmlDigitalSignature, true));
                        
                //write out
                // Open a StringBuilder and Write out the XML.
                StringBuilder sb2=new StringBuilder();
                // The signature covers the canonicalised document with the Signature element
                // removed by the enveloped transform. Re-indenting here only changes whitespace
                // between elements and does not touch the signed content.
                XmlTextWriter xw2=new XmlTextWriter(new StringWriter(sb2));
                xw2.Formatting=Formatting.Indented;
                try
                {
                    doc.WriteTo(xw2);
                }
                finally{
                    xw2.Flush();
                    xw2.Close();
                }
                return (sb2.ToString());
            
            }
            catch(Exception ex)
            {
                //return an error
                return (ex.Message +":\r\n\r\n" + sb.ToString());
            }
        }//eof Generate()
    }//eof class
}//eof namespace
