/*
 * Uploads a compressed sprint to the online service and, if asked, tweets about it. UploadSprint
 * calls SendSprintEx first. Only a Success status leads to fetching tweet info, and only
 * successful tweet info leads to sending the tweet. Any exception during these calls is logged and
 * rethrown as a generic ServiceException. Afterwards the upload status, the tweet-info status and
 * the send result are checked in that order, and the first failure found is logged and thrown as a
 * ServiceException with a localized message.
 */
using System;
using Marathon.Mobile.Model;
using Marathon.Shared.Services.LogServices;
using Marathon.Shared.Utilities.EarthStructures;
using Marathon.Mobile.Presentation.UserInterface;
using Marathon.Shared.Model;
using System.Reflection;
using Marathon.Mobile.Repository;

namespace Marathon.Mobile.Services.UploadService
{
	public class UploadServiceManager
	{
		public void UploadSprint(string username, string password, Track track, int travelMethod, string notes, byte[] compressedSprint, double calibrationModifier, string gpsName, bool increasedPrivacy, Sprint sprint, bool tweet)
		{
			// An empty configured URL falls back to the URL in the default settings.
			var serviceUrl = Global.Settings.OnlineServiceUrl;
			if (string.IsNullOrEmpty(serviceUrl))
			{
				serviceUrl = Model.Settings.Default.OnlineServiceUrl;
			}

			var service = new UploadServiceClient(UploadServiceClient.CreateDefaultBinding(), new System.ServiceModel.EndpointAddress(serviceUrl));
			
			// The running assembly's version is sent with the upload as a string.
			string version = Convert.ToString(Assembly.GetExecutingAssembly().GetName().Version);
			UploadResult result;
			TweetInfoResult twitResult = null;
			TweetResult? sendResult = null;
			try
			{
				// ServicePointManager settings are process-wide, so this also applies to later
				// HTTP requests.
				System.Net.ServicePointManager.Expect100Continue = true;
				// "D" formats the Guid as 32 hex digits in hyphenated groups of 8-4-4-4-12.
				result = service.SendSprintEx(username, password, track.Id.ToString("D"), track.Name, travelMethod, notes, compressedSprint, version, calibrationModifier, gpsName, increasedPrivacy);

				if (result.Statusk__BackingField == UploadResultEnum.Success)
				{
					if (tweet)
					{
						var twitAuth = new TwitterUploadService(Global.Settings.Twitter);
						var twitFormat = new TwitterFormatService(Global.Settings.Twitter);
						twitResult = service.GetTweetInfo(sprint.Id.ToString(), twitAuth.ShouldGenerateUrl);

						// The tweet is tagged with the last recorded coordinate of the sprint. It is
						// sent only with its tweet info; a failed info status is reported below.
						var coord = sprint.Last.Coordinates;
						if (twitResult.Statusk__BackingField == TweetResultEnum.Success)
							sendResult = twitAuth.SendTweet(twitFormat.GetCurrentTweet(sprint, twitResult.ShortUrlk__BackingField, travelMethod, track.Name, notes, twitResult.Locationk__BackingField), coord.Latitude, coord.Longitude);
					}
				}
			}
			catch (Exception ex)
			{
				// This catch always throws, so result is assigned whenever the code below runs. An
				// exception raised while tweeting is reported with the same upload-failed message
				// even though SendSprintEx had already returned.
				LogService.Get().WriteLine(DeviceLogLevel.Error, ex.ToString());
				throw new ServiceException(String.Format(MiscFormResources.UploadFailed_Generic, MiscFormResources.Url), ex);
			}

			// Success and any status not listed fall through, so the tweet checks below still run.
			switch (result.Statusk__BackingField)
			{
				case UploadResultEnum.Error:
					LogService.Get().WriteLine(DeviceLogLevel.Error, "UploadResultEnum.Error: " + result.Messagek__BackingField);
					if (string.IsNullOrEmpty(result.Messagek__BackingField))
					{
						throw new ServiceException(String.Format(MiscFormResources.UploadFailed_Generic, MiscFormResources.Url));
					}
					else
					{
						throw new ServiceException(result.Messagek__BackingField);
					}
				case UploadResultEnum.LoginFailure:
					LogService.Get().WriteLine(DeviceLogLevel.Error, "UploadResultEnum.LoginFailure: " + result.Messagek__BackingField);
					throw new ServiceException(String.Format(MiscFormResources.UploadFailed_LoginFailure, MiscFormResources.Url));
				case UploadResultEnum.InvalidSprintData:
					LogService.Get().WriteLine(DeviceLogLevel.Error, "UploadResultEnum.InvalidSprint: " + result.Messagek__BackingField);
					throw new ServiceException(MiscFormResources.UploadFailed_InvalidSprint);
				case UploadResultEnum.OldClient:
					LogService.Get().WriteLine(DeviceLogLevel.Error, "UploadResultEnum.OldVersion: " + result.Messagek__BackingField);
					throw new ServiceException(String.Format(MiscFormResources.UploadFailed_OldVersion, MiscFormResources.Url));
			}

			// twitResult is set only when the upload succeeded and tweet was true. SendTweet ran
			// only when its status was Success.
			if (twitResult != null)
			{
				// Statuses other than the three listed, including Success, reach the success log
				// line.
				switch (twitResult.Statusk__BackingField)
				{
					case TweetResultEnum.Error:
					case TweetResultEnum.InvalidSprintId:
						LogService.Get().WriteLine(DeviceLogLevel.Error, "TweetResultEnum.Error/InvalidSprintId: " + twitResult.StatusMessagek__BackingField);
						throw new ServiceException(String.Format(MiscFormResources.UploadTweetFailedGeneric, MiscFormResources.Url));
					case TweetResultEnum.OldClient:
						LogService.Get().WriteLine(DeviceLogLevel.Error, "TweetResultEnum.OldVersion: " + twitResult.StatusMessagek__BackingField);
						throw new ServiceException(String.Format(MiscFormResources.UploadFailed_OldVersion, MiscFormResources.Url));
				}
				LogService.Get().WriteLine(DeviceLogLevel.Normal, "Sucessfully got Tweet Info");
			}

			// sendResult stays null when no tweet was attempted; any result other than Failed and
			// Unauthorized counts as sent.
			if (sendResult != null)
			{
				switch (sendResult.Value)
				{
					case TweetResult.Failed:
						LogService.Get().WriteLine(DeviceLogLevel.Error, "Failed to send tweet, generic errror");
						throw new ServiceException(MiscFormResources.UploadTweetFailedGeneric);
					case TweetResult.Unauthorized:
						LogService.Get().WriteLine(DeviceLogLevel.Error, "Failed to send tweet due to auth problems");
						throw new ServiceException(MiscFormResources.UploadTweetFailedAuth);
				}
				LogService.Get().WriteLine(DeviceLogLevel.Normal, "Sucessfully sent Tweet");
			}
		}
	}
}
