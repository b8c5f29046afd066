/*
 * Pairs a sequence of play instructions with a flag saying whether that sequence is valid.
 */
using System.Collections.Generic;
using Marathon.Mobile.Services.AnnouncementServices.Instructions;

namespace Marathon.Mobile.Services.AnnouncementServices.Services
{
	public class PlayInstructionEnumerable
	{
		public IEnumerable<IPlayInstruction> PlayInstructions { get; set; }

		public bool Valid { get; set; }
	}
}
