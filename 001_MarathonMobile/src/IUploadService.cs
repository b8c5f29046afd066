using System;
using System.Xml.Serialization;


[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
public interface IUploadService {
    
    UploadResult SendSprint(string username, string password, string trackId, string trackName, int transportMethod, string notes, byte[] sprintData, string version, double calibrationModifier, string gpsName);
    
    UploadResult SendSprintEx(string username, string password, string trackId, string trackName, int transportMethod, string notes, byte[] sprintData, string version, double calibrationModifier, string gpsName, bool increasePrivacy);
    
    TweetInfoResult GetTweetInfo(string usersSprintId, bool generateUrl);
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("NetCFSvcUtil", "3.5.0.0")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Marathon.Web.Services.UploadServices")]
public enum TweetResultEnum {
    
    /// <remarks/>
    OldClient,
    
    /// <remarks/>
    Error,
    
    /// <remarks/>
    Success,
    
    /// <remarks/>
    InvalidSprintId,
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("NetCFSvcUtil", "3.5.0.0")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Marathon.Web.Services.UploadServices")]
public enum UploadResultEnum {
    
    /// <remarks/>
    OldClient,
    
    /// <remarks/>
    Error,
    
    /// <remarks/>
    Success,
    
    /// <remarks/>
    LoginFailure,
    
    /// <remarks/>
    InvalidSprintData,
}
