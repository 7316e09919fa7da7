// Replacement for the UsbHid library, which no package registry serves: only the members that
// USB.xaml.cs calls, doing the work through HidSharp.
using System;
using System.IO;
using System.Threading;
using HidSharp;
using UsbHid.USB.Classes.Messaging;

namespace UsbHid
{
    public class UsbHidDevice
    {
        private readonly int vendorId;
        private readonly int productId;
        private HidDevice device;
        private HidStream stream;

        public event Action OnConnected;
        public event Action OnDisConnected;
        public event Action<byte[]> DataReceived;

        public UsbHidDevice(int vendorId, int productId)
        {
            this.vendorId = vendorId;
            this.productId = productId;
        }

        public bool IsDeviceConnected
        {
            get { return stream != null; }
        }

        public bool Connect()
        {
            if (stream != null)
                return true;

            device = DeviceList.Local.GetHidDeviceOrNull(vendorId, productId);
            HidStream opened;
            if (device == null || !device.TryOpen(out opened))
                return false;

            opened.ReadTimeout = Timeout.Infinite;
            stream = opened;
            new Thread(() => readLoop(opened)) { IsBackground = true }.Start();

            if (OnConnected != null)
                OnConnected();
            return true;
        }

        public void Disconnect()
        {
            HidStream closing = Interlocked.Exchange(ref stream, null);
            if (closing == null)
                return;

            closing.Close();
            if (OnDisConnected != null)
                OnDisConnected();
        }

        public void SendMessage(CommandMessage message)
        {
            HidStream current = stream;
            if (current == null)
                return;

            // data[0] is the report id, data[1] the command byte.
            byte[] report = new byte[device.GetMaxOutputReportLength()];
            report[1] = message.Command;
            current.Write(report);
        }

        private void readLoop(HidStream reading)
        {
            byte[] buffer = new byte[device.GetMaxInputReportLength()];
            try
            {
                int count;
                while ((count = reading.Read(buffer, 0, buffer.Length)) > 0)
                {
                    byte[] data = new byte[count];
                    Array.Copy(buffer, data, count);
                    if (DataReceived != null)
                        DataReceived(data);
                }
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            catch (TimeoutException) { }

            Disconnect();
        }
    }
}
