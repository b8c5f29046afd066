[System.CodeDom.Compiler.GeneratedCodeAttribute("NetCFSvcUtil", "3.5.0.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Marathon.Web.Services.DataRestoreService" +
    "s")]
public partial class SprintInfoList {
    
    private SprintInfo[] infoField;
    
    [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true, Order=0)]
    public SprintInfo[] Info {
        get {
            return this.infoField;
        }
        set {
            this.infoField = value;
        }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("NetCFSvcUtil", "3.5.0.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Marathon.Web.Services.DataRestoreService" +
    "s")]
public partial class SprintInfo {
    
    private double calibrationValueField;
    
    private bool calibrationValueFieldSpecified;
    
    private string downloadUrlField;
    
    private string noteField;
    
    private int sizeField;
    
    private bool sizeFieldSpecified;
    
    private string sprintIdField;
    
    private string trackNameField;
    
    private int travelMethodField;
    
    private bool travelMethodFieldSpecified;
    
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public double CalibrationValue {
        get {
            return this.calibrationValueField;
        }
        set {
            this.calibrationValueField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool CalibrationValueSpecified {
        get {
            return this.calibrationValueFieldSpecified;
        }
        set {
            this.calibrationValueFieldSpecified = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
    public string DownloadUrl {
        get {
            return this.downloadUrlField;
        }
        set {
            this.downloadUrlField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=2)]
    public string Note {
        get {
            return this.noteField;
        }
        set {
            this.noteField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=3)]
    public int Size {
        get {
            return this.sizeField;
        }
        set {
            this.sizeField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool SizeSpecified {
        get {
            return this.sizeFieldSpecified;
        }
        set {
            this.sizeFieldSpecified = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=4)]
    public string SprintId {
        get {
            return this.sprintIdField;
        }
        set {
            this.sprintIdField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=5)]
    public string TrackName {
        get {
            return this.trackNameField;
        }
        set {
            this.trackNameField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=6)]
    public int TravelMethod {
        get {
            return this.travelMethodField;
        }
        set {
            this.travelMethodField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool TravelMethodSpecified {
        get {
            return this.travelMethodFieldSpecified;
        }
        set {
            this.travelMethodFieldSpecified = value;
        }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.Xml.Serialization.XmlRootAttribute(ElementName="GetSprintInfoList", Namespace="http://tempuri.org/")]
public partial class GetSprintInfoListRequest {
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0, Namespace="http://tempuri.org/")]
    public string username;
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1, Namespace="http://tempuri.org/")]
    public string password;
    
    public GetSprintInfoListRequest() {
    }
    
    public GetSprintInfoListRequest(string username, string password) {
        this.username = username;
        this.password = password;
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.Xml.Serialization.XmlRootAttribute(ElementName="GetSprintInfoListResponse", Namespace="http://tempuri.org/")]
public partial class GetSprintInfoListResponse {
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Namespace="http://tempuri.org/", Order=0)]
    public SprintInfoList GetSprintInfoListResult;
    
    public GetSprintInfoListResponse() {
    }
    
    public GetSprintInfoListResponse(SprintInfoList GetSprintInfoListResult) {
        this.GetSprintInfoListResult = GetSprintInfoListResult;
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
public partial class DataRestoreServiceClient : Microsoft.Tools.ServiceModel.CFClientBase<IDataRestoreService>, IDataRestoreService {
    
    public static System.ServiceModel.EndpointAddress EndpointAddress = new System.ServiceModel.EndpointAddress("http://devserver.example:8080/Marathon/Services/DataRestoreServices/DataRestoreService.svc");
    
    public DataRestoreServiceClient() : 
            this(CreateDefaultBinding(), EndpointAddress) {
    }
    
    public DataRestoreServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
            base(binding, remoteAddress) {
        addProtectionRequirements(binding);
    }
    
    private GetSprintInfoListResponse GetSprintInfoList(GetSprintInfoListRequest request) {
        Microsoft.Tools.ServiceModel.CFClientBase<IDataRestoreService>.CFInvokeInfo invokeInfo = new Microsoft.Tools.ServiceModel.CFClientBase<IDataRestoreService>.CFInvokeInfo();
        invokeInfo.Action = "http://tempuri.org/IDataRestoreService/GetSprintInfoList";
        invokeInfo.RequestIsWrapped = true;
        invokeInfo.ReplyAction = "http://tempuri.org/IDataRestoreService/GetSprintInfoListResponse";
        invokeInfo.ResponseIsWrapped = true;
        GetSprintInfoListResponse inValue = base.Invoke<GetSprintInfoListRequest, GetSprintInfoListResponse>(invokeInfo, request);
        return inValue;
    }
    
    public SprintInfoList GetSprintInfoList(string username, string password) {
        GetSprintInfoListRequest inValue = new GetSprintInfoListRequest(username, password);
        GetSprintInfoListResponse retVal = this.GetSprintInfoList(inValue);
        return retVal.GetSprintInfoListResult;
    }
    
    public static System.ServiceModel.Channels.Binding CreateDefaultBinding() {
        System.ServiceModel.Channels.CustomBinding binding = new System.ServiceModel.Channels.CustomBinding();
        binding.Elements.Add(new System.ServiceModel.Channels.TextMessageEncodingBindingElement(System.ServiceModel.Channels.MessageVersion.Soap11, System.Text.Encoding.UTF8));
        binding.Elements.Add(new System.ServiceModel.Channels.HttpTransportBindingElement());
        return binding;
    }
    
    private void addProtectionRequirements(System.ServiceModel.Channels.Binding binding) {
        if ((Microsoft.Tools.ServiceModel.CFClientBase<IDataRestoreService>.IsSecureMessageBinding(binding) == false)) {
            return;
        }
        System.ServiceModel.Security.ChannelProtectionRequirements requirements = new System.ServiceModel.Security.ChannelProtectionRequirements();
        Microsoft.Tools.ServiceModel.CFClientBase<IDataRestoreService>.ApplyProtection("http://tempuri.org/IDataRestoreService/GetSprintInfoList", requirements.IncomingSignatureParts, true);
        Microsoft.Tools.ServiceModel.CFClientBase<IDataRestoreService>.ApplyProtection("http://tempuri.org/IDataRestoreService/GetSprintInfoList", requirements.IncomingEncryptionParts, true);
        if ((binding.MessageVersion.Addressing == System.ServiceModel.Channels.AddressingVersion.None)) {
            Microsoft.Tools.ServiceModel.CFClientBase<IDataRestoreService>.ApplyProtection("*", requirements.OutgoingSignatureParts, true);
            Microsoft.Tools.ServiceModel.CFClientBase<IDataRestoreService>.ApplyProtection("*", requirements.OutgoingEncryptionParts, true);
        }
        else {
            Microsoft.Tools.ServiceModel.CFClientBase<IDataRestoreService>.ApplyProtection("http://tempuri.org/IDataRestoreService/GetSprintInfoListResponse", requirements.OutgoingSignatureParts, true);
            Microsoft.Tools.ServiceModel.CFClientBase<IDataRestoreService>.ApplyProtection("http://tempuri.org/IDataRestoreService/GetSprintInfoListResponse", requirements.OutgoingEncryptionParts, true);
        }
        this.Parameters.Add(requirements);
    }
}
