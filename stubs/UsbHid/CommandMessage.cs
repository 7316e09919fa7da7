// Replacement for the UsbHid library, which no package registry serves: the command that
// UsbHidDevice.SendMessage sends as an output report.
namespace UsbHid.USB.Classes.Messaging
{
    public class CommandMessage
    {
        public CommandMessage(byte command)
        {
            Command = command;
        }

        public byte Command { get; private set; }
    }
}
