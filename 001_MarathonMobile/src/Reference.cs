using System.Xml.Serialization;

    
    /// <summary>
    /// The type UploadResult occurs in the service contract.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Marathon.Web.Services.UploadServices")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NetCFSvcUtil", "3.5.0.0")]
    public partial class UploadResult {
        
        private string messagek__BackingFieldField;
        
        private UploadResultEnum statusk__BackingFieldField;
        
        /// <summary>
        /// The optional message for this response.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("<Message>k__BackingField", Order=0, IsNullable=true)]
        public string Messagek__BackingField {
            get {
                return this.messagek__BackingFieldField;
            }
            set {
                this.messagek__BackingFieldField = value;
            }
        }
        
        /// <summary>
        /// The result for the call made to the webservice.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("<Status>k__BackingField", Order=1)]
        public UploadResultEnum Statusk__BackingField {
            get {
                return this.statusk__BackingFieldField;
            }
            set {
                this.statusk__BackingFieldField = value;
            }
        }
    }
    
    /// <summary>
    /// The type TweetInfoResult occurs in the service contract.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Marathon.Web.Services.UploadServices")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NetCFSvcUtil", "3.5.0.0")]
    public partial class TweetInfoResult {
        
        private string extendedDatak__BackingFieldField;
        
        private string locationk__BackingFieldField;
        
        private string shortUrlk__BackingFieldField;
        
        private string statusMessagek__BackingFieldField;
        
        private TweetResultEnum statusk__BackingFieldField;
        
        /// <summary>
        /// Extra data relating to location
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("<ExtendedData>k__BackingField", Order=0, IsNullable=true)]
        public string ExtendedDatak__BackingField {
            get {
                return this.extendedDatak__BackingFieldField;
            }
            set {
                this.extendedDatak__BackingFieldField = value;
            }
        }
        
        /// <summary>
        /// Detailed location description to include in the tweet.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("<Location>k__BackingField", Order=1, IsNullable=true)]
        public string Locationk__BackingField {
            get {
                return this.locationk__BackingFieldField;
            }
            set {
                this.locationk__BackingFieldField = value;
            }
        }
        
        /// <summary>
        /// Shortened URL to Marathon web, should be added to tweet.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("<ShortUrl>k__BackingField", Order=2, IsNullable=true)]
        public string ShortUrlk__BackingField {
            get {
                return this.shortUrlk__BackingFieldField;
            }
            set {
                this.shortUrlk__BackingFieldField = value;
            }
        }
        
        /// <summary>
        /// Status Message text.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("<StatusMessage>k__BackingField", Order=3, IsNullable=true)]
        public string StatusMessagek__BackingField {
            get {
                return this.statusMessagek__BackingFieldField;
            }
            set {
                this.statusMessagek__BackingFieldField = value;
            }
        }
        
        /// <summary>
        /// Returned status of this call.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("<Status>k__BackingField", Order=4)]
        public TweetResultEnum Statusk__BackingField {
            get {
                return this.statusk__BackingFieldField;
            }
            set {
                this.statusk__BackingFieldField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(ElementName="SendSprint", Namespace="http://tempuri.org/")]
    public partial class SendSprintRequest {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://tempuri.org/", Order=0, IsNullable=true)]
        public string username;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://tempuri.org/", Order=1, IsNullable=true)]
        public string password;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://tempuri.org/", Order=2)]
        public string trackId;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://tempuri.org/", Order=3, IsNullable=true)]
        public string trackName;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://tempuri.org/", Order=4)]
        public int transportMethod;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://tempuri.org/", Order=5, IsNullable=true)]
        public string notes;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://tempuri.org/", Order=6, IsNullable=true, DataType="base64Binary")]
        public byte[] sprintData;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://tempuri.org/", Order=7, IsNullable=true)]
        public string version;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://tempuri.org/", Order=8)]
        public double calibrationModifier;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://tempuri.org/", Order=9, IsNullable=true)]
        public string gpsName;
        
        public SendSprintRequest() {
        }
        
        public SendSprintRequest(string username, string password, string trackId, string trackName, int transportMethod, string notes, byte[] sprintData, string version, double calibrationModifier, string gpsName) {
            this.username = username;
            this.password = password;
            this.trackId = trackId;
            this.trackName = trackName;
            this.transportMethod = transportMethod;
            this.notes = notes;
            this.sprintData = sprintData;
            this.version = version;
            this.calibrationModifier = calibrationModifier;
            this.gpsName = gpsName;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(ElementName="SendSprintResponse", Namespace="http://tempuri.org/")]
    public partial class SendSprintResponse {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://tempuri.org/", Order=0, IsNullable=true)]
        public UploadResult SendSprintResult;
        
        public SendSprintResponse() {
        }
        
        public SendSprintResponse(UploadResult SendSprintResult) {
            this.SendSprintResult = SendSprintResult;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(ElementName="SendSprintEx", Namespace="http://tempuri.org/")]
    public partial class SendSprintExRequest {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://tempuri.org/", Order=0, IsNullable=true)]
        public string username;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://tempuri.org/", Order=1, IsNullable=true)]
        public string password;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://tempuri.org/", Order=2)]
        public string trackId;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://tempuri.org/", Order=3, IsNullable=true)]
        public string trackName;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://tempuri.org/", Order=4)]
        public int transportMethod;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://tempuri.org/", Order=5, IsNullable=true)]
        public string notes;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://tempuri.org/", Order=6, IsNullable=true, DataType="base64Binary")]
        public byte[] sprintData;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://tempuri.org/", Order=7, IsNullable=true)]
        public string version;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://tempuri.org/", Order=8)]
        public double calibrationModifier;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://tempuri.org/", Order=9, IsNullable=true)]
        public string gpsName;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://tempuri.org/", Order=10)]
        public bool increasePrivacy;
        
        public SendSprintExRequest() {
        }
        
        public SendSprintExRequest(string username, string password, string trackId, string trackName, int transportMethod, string notes, byte[] sprintData, string version, double calibrationModifier, string gpsName, bool increasePrivacy) {
            this.username = username;
            this.password = password;
            this.trackId = trackId;
            this.trackName = trackName;
            this.transportMethod = transportMethod;
            this.notes = notes;
            this.sprintData = sprintData;
            this.version = version;
            this.calibrationModifier = calibrationModifier;
            this.gpsName = gpsName;
            this.increasePrivacy = increasePrivacy;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(ElementName="SendSprintExResponse", Namespace="http://tempuri.org/")]
    public partial class SendSprintExResponse {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://tempuri.org/", Order=0, IsNullable=true)]
        public UploadResult SendSprintExResult;
        
        public SendSprintExResponse() {
        }
        
        public SendSprintExResponse(UploadResult SendSprintExResult) {
            this.SendSprintExResult = SendSprintExResult;
        }
    }
