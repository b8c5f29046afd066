using System;

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.Xml.Serialization.XmlRootAttribute(ElementName="GetTweetInfo", Namespace="http://tempuri.org/")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
public class GetTweetInfoRequest {

    [System.Xml.Serialization.XmlElementAttribute(Namespace="http://tempuri.org/", Order=0)]
    public string usersSprintId;

    [System.Xml.Serialization.XmlElementAttribute(Namespace="http://tempuri.org/", Order=1)]
    public bool generateUrl;

    public GetTweetInfoRequest() {
    }

    public GetTweetInfoRequest(string usersSprintId, bool generateUrl) {
        this.usersSprintId = usersSprintId;
        this.generateUrl = generateUrl;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
[System.Xml.Serialization.XmlRootAttribute(ElementName="GetTweetInfoResponse", Namespace="http://tempuri.org/")]
public class GetTweetInfoResponse {

    [System.Xml.Serialization.XmlElementAttribute(Namespace="http://tempuri.org/", Order=0, IsNullable=true)]
    public TweetInfoResult GetTweetInfoResult;

    public GetTweetInfoResponse() {
    }

    public GetTweetInfoResponse(TweetInfoResult GetTweetInfoResult) {
        this.GetTweetInfoResult = GetTweetInfoResult;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
public class UploadServiceClient : Microsoft.Tools.ServiceModel.CFClientBase<IUploadService>, IUploadService {

    public static System.ServiceModel.EndpointAddress EndpointAddress = new System.ServiceModel.EndpointAddress(@"http://upload-host.example:8080/Marathon/Services/UploadServices/WMUploadService.svc");

    public UploadServiceClient() : 
            this(UploadServiceClient.CreateDefaultBinding(), UploadServiceClient.EndpointAddress) {
    }

    public UploadServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
            base(binding, remoteAddress) {
      addProtectionRequirements(binding);
    }

    private SendSprintResponse SendSprint(SendSprintRequest request) {
        Microsoft.Tools.ServiceModel.CFClientBase<IUploadService>.CFInvokeInfo invokeInfo = new Microsoft.Tools.ServiceModel.CFClientBase<IUploadService>.CFInvokeInfo();
        invokeInfo.Action = "http://tempuri.org/IUploadService/SendSprint";
        invokeInfo.RequestIsWrapped = true;
        invokeInfo.ReplyAction = "http://tempuri.org/IUploadService/SendSprintResponse";
        invokeInfo.ResponseIsWrapped = true;
        SendSprintResponse retVal = this.Invoke<SendSprintRequest, SendSprintResponse>(invokeInfo, request);
        return retVal;
    }

    public UploadResult SendSprint(string username, string password, string trackId, string trackName, int transportMethod, string notes, byte[] sprintData, string version, double calibrationModifier, string gpsName) {
        SendSprintRequest request = new SendSprintRequest(username, password, trackId, trackName, transportMethod, notes, sprintData, version, calibrationModifier, gpsName);
        SendSprintResponse retVal = this.SendSprint(request);
        return retVal.SendSprintResult;
    }

    private SendSprintExResponse SendSprintEx(SendSprintExRequest request) {
        Microsoft.Tools.ServiceModel.CFClientBase<IUploadService>.CFInvokeInfo invokeInfo = new Microsoft.Tools.ServiceModel.CFClientBase<IUploadService>.CFInvokeInfo();
        invokeInfo.Action = "http://tempuri.org/IUploadService/SendSprintEx";
        invokeInfo.RequestIsWrapped = true;
        invokeInfo.ReplyAction = "http://tempuri.org/IUploadService/SendSprintExResponse";
        invokeInfo.ResponseIsWrapped = true;
        SendSprintExResponse retVal = this.Invoke<SendSprintExRequest, SendSprintExResponse>(invokeInfo, request);
        return retVal;
    }

    public UploadResult SendSprintEx(string username, string password, string trackId, string trackName, int transportMethod, string notes, byte[] sprintData, string version, double calibrationModifier, string gpsName, bool increasePrivacy) {
        SendSprintExRequest request = new SendSprintExRequest(username, password, trackId, trackName, transportMethod, notes, sprintData, version, calibrationModifier, gpsName, increasePrivacy);
        SendSprintExResponse retVal = this.SendSprintEx(request);
        return retVal.SendSprintExResult;
    }

    private GetTweetInfoResponse GetTweetInfo(GetTweetInfoRequest request) {
        Microsoft.Tools.ServiceModel.CFClientBase<IUploadService>.CFInvokeInfo invokeInfo = new Microsoft.Tools.ServiceModel.CFClientBase<IUploadService>.CFInvokeInfo();
        invokeInfo.Action = "http://tempuri.org/IUploadService/GetTweetInfo";
        invokeInfo.RequestIsWrapped = true;
        invokeInfo.ReplyAction = "http://tempuri.org/IUploadService/GetTweetInfoResponse";
        invokeInfo.ResponseIsWrapped = true;
        GetTweetInfoResponse retVal = this.Invoke<GetTweetInfoRequest, GetTweetInfoResponse>(invokeInfo, request);
        return retVal;
    }

    public TweetInfoResult GetTweetInfo(string usersSprintId, bool generateUrl) {
        GetTweetInfoRequest request = new GetTweetInfoRequest(usersSprintId, generateUrl);
        GetTweetInfoResponse retVal = this.GetTweetInfo(request);
        return retVal.GetTweetInfoResult;
    }

    public static System.ServiceModel.Channels.Binding CreateDefaultBinding() {
        System.ServiceModel.Channels.CustomBinding result = new System.ServiceModel.Channels.CustomBinding();
        result.Elements.Add(new System.ServiceModel.Channels.TextMessageEncodingBindingElement(System.ServiceModel.Channels.MessageVersion.Soap11, System.Text.Encoding.UTF8));
        result.Elements.Add(new System.ServiceModel.Channels.HttpTransportBindingElement());
        return result;
    }

    private void addProtectionRequirements(System.ServiceModel.Channels.Binding binding) {
        if ((Microsoft.Tools.ServiceModel.CFClientBase<IUploadService>.IsSecureMessageBinding(binding) == false)) {
            return;
        }
        System.ServiceModel.Security.ChannelProtectionRequirements requirements = new System.ServiceModel.Security.ChannelProtectionRequirements();
        Microsoft.Tools.ServiceModel.CFClientBase<IUploadService>.ApplyProtection("http://tempuri.org/IUploadService/SendSprint", requirements.IncomingSignatureParts, true);
        Microsoft.Tools.ServiceModel.CFClientBase<IUploadService>.ApplyProtection("http://tempuri.org/IUploadService/SendSprint", requirements.IncomingEncryptionParts, true);
        Microsoft.Tools.ServiceModel.CFClientBase<IUploadService>.ApplyProtection("http://tempuri.org/IUploadService/SendSprintEx", requirements.IncomingSignatureParts, true);
        Microsoft.Tools.ServiceModel.CFClientBase<IUploadService>.ApplyProtection("http://tempuri.org/IUploadService/SendSprintEx", requirements.IncomingEncryptionParts, true);
        Microsoft.Tools.ServiceModel.CFClientBase<IUploadService>.ApplyProtection("http://tempuri.org/IUploadService/GetTweetInfo", requirements.IncomingSignatureParts, true);
        Microsoft.Tools.ServiceModel.CFClientBase<IUploadService>.ApplyProtection("http://tempuri.org/IUploadService/GetTweetInfo", requirements.IncomingEncryptionParts, true);
        if ((binding.MessageVersion.Addressing == System.ServiceModel.Channels.AddressingVersion.None)) {
            Microsoft.Tools.ServiceModel.CFClientBase<IUploadService>.ApplyProtection("*", requirements.OutgoingSignatureParts, true);
            Microsoft.Tools.ServiceModel.CFClientBase<IUploadService>.ApplyProtection("*", requirements.OutgoingEncryptionParts, true);
        }
        else {
            Microsoft.Tools.ServiceModel.CFClientBase<IUploadService>.ApplyProtection("http://tempuri.org/IUploadService/SendSprintResponse", requirements.OutgoingSignatureParts, true);
            Microsoft.Tools.ServiceModel.CFClientBase<IUploadService>.ApplyProtection("http://tempuri.org/IUploadService/SendSprintResponse", requirements.OutgoingEncryptionParts, true);
            Microsoft.Tools.ServiceModel.CFClientBase<IUploadService>.ApplyProtection("http://tempuri.org/IUploadService/SendSprintExResponse", requirements.OutgoingSignatureParts, true);
            Microsoft.Tools.ServiceModel.CFClientBase<IUploadService>.ApplyProtection("http://tempuri.org/IUploadService/SendSprintExResponse", requirements.OutgoingEncryptionParts, true);
            Microsoft.Tools.ServiceModel.CFClientBase<IUploadService>.ApplyProtection("http://tempuri.org/IUploadService/GetTweetInfoResponse", requirements.OutgoingSignatureParts, true);
            Microsoft.Tools.ServiceModel.CFClientBase<IUploadService>.ApplyProtection("http://tempuri.org/IUploadService/GetTweetInfoResponse", requirements.OutgoingEncryptionParts, true);
        }
        Parameters.Add(requirements);
    }
}
