/*
 * Builds a signed XML license key from options set through its properties. Generate writes the
 * options as indented XML, parses that text into an XmlDocument, signs the whole document with an
 * RSA key held in a named machine-level key container, and appends the enveloped XML-DSig
 * Signature element inside the root before writing the document out again. Plugins must be set and
 * RegisteredTo must be non-empty before Generate runs. Errors while parsing or signing come back
 * as the returned text, the error message followed by the unsigned XML, rather than as exceptions.
 */
using System;
using System.Data;
using System.Security.Cryptography.Xml;
using System.Security.Cryptography;
using System.IO;
using System.Xml;
using System.Text;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;

namespace BelsaVel.KeyCodes
{
	public class KeyGen
	{
		private string _RegisteredTo;
		private int _ScheduleableUsers;
		private bool _FeatureWebInterface;
		private DateTime _Expires;
		private bool _FeatureMBIInterface;
		private bool _RequestedTrial;
        private DateTime _InstallableUntil;
        private bool _Lite;
        DataTable dtPlugins;

        public bool WillExpire { get; set; }
        public string SelectedLicenseType { get; set; }

		/// <summary>
		/// By default Expires is today, which Generate treats as no expiry, and InstallableUntil is
		/// 31 days after today.
		/// </summary>
		public KeyGen()
		{
			_FeatureWebInterface=false;
			_FeatureMBIInterface=false;
			_Expires=DateTime.Today;
            _InstallableUntil = DateTime.Today.AddDays(31);
            WillExpire = false;
		}
#region Public Properties
		public string RegisteredTo
		{
			get
			{
				return _RegisteredTo;
			}
			set
			{
				_RegisteredTo=value;
			}
		}
		public int ScheduleableUsers
		{
			get
			{
				return _ScheduleableUsers;
			}
			set
			{
				_ScheduleableUsers=value;
			}
		}

		public bool FeatureWebInterface
		{
			get
			{
				return _FeatureWebInterface;
			}
			set
			{
				_FeatureWebInterface=value;
			}
		}

		public DateTime Expires
		{
			get
			{
				return _Expires;
			}
			set
			{
				_Expires=value;
			}
        }
        public DateTime InstallableUntil
        {
            get
            {
                return _InstallableUntil;
            }
            set
            {
                _InstallableUntil = value;
            }
        }
        public bool Lite
        {
            get
            {
                return _Lite;
            }
            set
            {
                _Lite = value;
            }
        }

		public bool FeatureMBIInterface
		{
			get
			{
				return _FeatureMBIInterface;
			}
			set
			{
				_FeatureMBIInterface=value;
			}
		}

		public bool RequestedTrial
		{
			get
			{
				return _RequestedTrial;
			}
			set
			{
				_RequestedTrial=value;
			}
		}
        /// <summary>
        /// Generate iterates every row and reads the Plugin and Version columns; a null table
        /// throws NullReferenceException before any signing.
        /// </summary>
        public DataTable Plugins
        {
            get
            {
                return dtPlugins;
            }
            set
            {
                dtPlugins = value;
            }
        }

        #endregion


		#region GeneratorRoutine

		/// <summary>
		/// Returns the signed key as indented XML text. Only an empty RegisteredTo or a missing
		/// Plugins table surface as exceptions; parse and signing errors return message text
		/// instead.
		/// </summary>
		public string Generate()
		{
			//RegisteredTo is required

			if(_RegisteredTo==null||_RegisteredTo=="")
				throw new ArgumentException("RegisteredTo is required","RegisteredTo");
            

			//build the key
			StringBuilder sw = new StringBuilder(256);

			//Create an XmlTextWriter using the StringWriter
			XmlTextWriter textWriter = new XmlTextWriter(new StringWriter(sw));
			
			//Opt for a little easier to read formatting
			textWriter.Formatting=Formatting.Indented;

			//Start writing XML
			textWriter.WriteStartDocument(true);

			
          
			// XmlConvert.ToString of 7.0 writes "7" as the SchemaVersion value.
			double v=7;//major version number
            
          
			
            //start tags for file
            if (Lite)
            {
                textWriter.WriteStartElement("AyaNovaLiteLicenseKey");

            }
            else
            {
                textWriter.WriteStartElement("AyaNovaLicenseKey");
            }


			    textWriter.WriteElementString("SchemaVersion",XmlConvert.ToString(v));
                // Local serialization mode writes these times with the machine's UTC offset.
                textWriter.WriteElementString("Created", XmlConvert.ToString(System.DateTime.Now, XmlDateTimeSerializationMode.Local));
                textWriter.WriteElementString("RegisteredTo", _RegisteredTo);
                textWriter.WriteElementString("InstallableUntil", XmlConvert.ToString(_InstallableUntil, XmlDateTimeSerializationMode.Local));
                textWriter.WriteElementString("TotalScheduleableUsers", XmlConvert.ToString(_ScheduleableUsers));

                // Only a date other than today is written. Both sides compare dates only, so the
                // time of day in Expires makes no difference.
                if (DateTime.Today.Date.Equals(_Expires.Date) == false)
                {
                    textWriter.WriteElementString("Expires", XmlConvert.ToString(_Expires.Date, XmlDateTimeSerializationMode.Local));
                }

                textWriter.WriteElementString("FeatureWebBrowserInterface", XmlConvert.ToString(_FeatureWebInterface));
                textWriter.WriteElementString("FeatureMBIInterface", XmlConvert.ToString(_FeatureMBIInterface));
                textWriter.WriteElementString("RequestedTrial", XmlConvert.ToString(_RequestedTrial));




                //Write plugins
                // <Plugins><Plugin><Item>X</Item><Version>Y</Version></Plugin></Plugins>

                textWriter.WriteStartElement("Plugins");
                    // Each table row becomes one Plugin element, in table order and including
                    // duplicate rows. Cells are written with ToString, so a DBNull cell gives an
                    // empty element.
                    foreach (DataRow  o in dtPlugins.Rows)
                    {
                        textWriter.WriteStartElement("Plugin");
                        textWriter.WriteElementString("Item", o["Plugin"].ToString());
                        textWriter.WriteElementString("Version", o["Version"].ToString());
                        textWriter.WriteEndElement();
                    }



                    textWriter.WriteEndElement();


            textWriter.WriteEndElement(); //done with main key, terminate tag

			textWriter.WriteEndDocument();

			//Flush and close the writer
			textWriter.Flush();
			textWriter.Close();

			//Now parse the string back in as an XML document

			XmlDocument doc = new XmlDocument();

			// Reparsing gives SignedXml the XmlDocument it needs. If the written text fails to
			// load, the message and raw XML are returned instead of a key.
			try
			{
				doc.LoadXml(sw.ToString());
			}
			catch(Exception ex)
			{
				return ex.Message+":\r\n\r\n"+sw.ToString();
			}

           

                            RSACryptoServiceProvider rsaKey = null;

                            const string AyaNovaLicenseContainer = "AyaNovaLicenseContainer";

                            
                              // Provider type 1 is the full RSA provider. The machine key store
                              // and fixed container name make each run sign with the same key
                              // pair, which the provider creates in that container if it does not
                              // exist yet.
                              CspParameters cspParams = new CspParameters(1);
                                cspParams.Flags = CspProviderFlags.UseMachineKeyStore;
                                cspParams.KeyContainerName = AyaNovaLicenseContainer;
                                cspParams.KeyNumber = (int)KeyNumber.Signature; //signature rather than key exchange

                         

                            try
                            {
                                rsaKey = new RSACryptoServiceProvider(cspParams);

                                // Create a SignedXml object.
                                SignedXml signedXml = new SignedXml(doc);

                                // Add the key to the SignedXml document.
                                signedXml.SigningKey = rsaKey;

                                // Specify a canonicalization method
                                signedXml.SignedInfo.CanonicalizationMethod = SignedXml.XmlDsigC14NTransformUrl;

                               
                                // Create a reference to be signed.
                                Reference reference = new Reference("");
                                // Add an enveloped transformation to the reference.
                                reference.AddTransform(new XmlDsigEnvelopedSignatureTransform());
                                // An empty URI references the whole document, and the enveloped
                                // transform leaves the Signature element out of the digest, so the
                                // signature can be appended inside the signed root afterwards.
                                signedXml.AddReference(reference);


                                // Compute the signature.
								signedXml.ComputeSignature();
				
                               
								// Get the XML representation of the signature and save
								// it to an XmlElement object.
								XmlElement xmlDigitalSignature = signedXml.GetXml();
				

								
								// Append the element to the XML document
								doc.DocumentElement.AppendChild(xmlDigitalSignature);
				
								// The signed document is written out again with indentation and
								// returned. The finally block closes the writer even if WriteTo
								// throws, and that exception then reaches the outer catch.
								StringBuilder signedKey = new StringBuilder();

								XmlTextWriter t = new XmlTextWriter(new StringWriter(signedKey));
   
								t.Formatting=Formatting.Indented;
				
								try
								{
									doc.WriteTo(t);
								}
								finally
								{
									t.Flush();
									t.Close();
								}

								return signedKey.ToString();
							}
							catch (Exception e)
							{
								// Any key-container or signing error returns its message with the
								// unsigned XML, so the caller gets text either way.
								return e.Message+":\r\n\r\n"+sw.ToString();
							}
		}


		#endregion


    }//eoc
}//eons
