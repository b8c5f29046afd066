
/*
 * Instruction object that performs its work when Execute is called.
 */
namespace Marathon.Mobile.Services.AnnouncementServices.Instructions
{
    public interface IPlayInstruction
    {
        void Execute();
    }
}
