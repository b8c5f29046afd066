// Namespaces that files of the program import but that hold no type of their own.
namespace Marathon.Mobile.Resources.Misc { }
namespace Marathon.Mobile.Presentation.Resources { }
namespace Marathon.Mobile.Presentation.Presenters { }
namespace Marathon.Mobile.Helpers { }
namespace Marathon.Mobile.Services.RepositoryServices { }
namespace Marathon.Mobile.Services.AnnouncementServices.Model { }
namespace Marathon.Mobile.TextToSpeech { }
namespace Marathon.Mobile.Services.LogServices { }
namespace Marathon.Mobile.Managed { }
namespace Marathon.Mobile.Remote { }
namespace Marathon.Shared.Utilities.SharedMath { }
namespace Hammock.Serialization { }
