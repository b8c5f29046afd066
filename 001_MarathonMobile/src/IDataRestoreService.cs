[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
public interface IDataRestoreService {
    
    SprintInfoList GetSprintInfoList(string username, string password);
}
