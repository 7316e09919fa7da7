/*
 * Two schedule kinds: OnOff has value 0 and Broadcast has value 1.
 */
namespace ZalvaVio.General
{
    public enum ScheduleType
    {
        OnOff,
        Broadcast
    }; 
}
