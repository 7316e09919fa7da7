/*
 * Runs a USB HID test against a device opened with fixed vendor and product IDs. A test sends
 * command 254. A reply whose second byte is 255 triggers a random challenge from 0 to 99, and a
 * reply equal to that challenge plus 20 passes. Any other reply fails. runTest waits for
 * DeviceDataReceived to set the shared passed flag. Connection callbacks update the UI through
 * Dispatcher.Invoke, and each log entry scrolls into view.
 */
using System;
using System.Windows;
using UsbHid;
using System.Windows.Controls;
using System.Collections.Specialized;
using UsbHid.USB.Classes.Messaging;
using ZalvaVio.General;
using ZalvaVio.ViewModel;

namespace ZalvaVio.View.Pages
{
    /// <summary>
    /// Interaction logic for USB.xaml
    /// </summary>
    public partial class USB : UserControl
    {
        /// <summary>
        /// The USB device
        /// </summary>
        public UsbHidDevice Device = null;
        /// <summary>
        /// The last challenge sent, which the next reply must match plus 20.
        /// </summary>
        Random random;
        byte number;
        /// <summary>
        /// Null while a test waits; DeviceDataReceived sets it to true or false.
        /// </summary>
        bool? passed;

        public USB()
        {
            InitializeComponent();

            ((INotifyCollectionChanged)lastTest.Items).CollectionChanged += added;
            this.passed = null;
            this.number = 0;
            this.random = new Random();
        }

        private bool runTest()
        {
            // A disconnected device fails at once, with nothing sent.
            if (!Device.IsDeviceConnected) return false;

            CommandMessage usbMsg = new CommandMessage(254);
            Device.SendMessage(usbMsg);
            
            // Returns when a reply sets passed or after 1000 ms; on a timeout passed stays null
            // and counts as a failure.
            System.Threading.SpinWait.SpinUntil(() => passed != null, 1000);

            bool pass = passed == true;
            // Reset so the next run starts waiting again.
            passed = null;
            return pass;
        }
        
        private void Start_Test_Click(object sender, RoutedEventArgs e)
        {
            bool allPassed = true;
            // Runs three tests and logs each failure with its number; the pass line is added only
            // when none failed.
            for (int i = 0; i < 3; i++)
            {
                if(!runTest()){
                    allPassed = false;
                    lastTest.Items.Add(DateTime.Now.ToLongTimeString() + " - Failed Test (" + (i+1) + "/3)");
                }
            }
            if (allPassed)
                lastTest.Items.Add(DateTime.Now.ToLongTimeString() + " - Passed 3 Tests Succesfully");
        }

        private void DeviceDataReceived(byte[] data)
        {
            // Example: if the challenge was 37, only a second byte of 57 passes. The sum is at
            // most 99 + 20 = 119.
            if (data[1] == 255)
            {
                number = (byte)this.random.Next(0, 100);
                CommandMessage usbMsg = new CommandMessage(number);
                Device.SendMessage(usbMsg);
            }else if (data[1] == this.number + 20)
            {
                this.passed = true;
            }else
            {
                this.passed = false;
            }
        }

        /// <summary>
        /// Called when the USB device is disconnected
        /// </summary>
        void DeviceOnDisConnected()
        {
            Device.Disconnect();
            // The callback may arrive off the UI thread, so control updates are posted to this
            // control's dispatcher.
            Dispatcher.Invoke(new Action(() =>
            {
                Start_Test.IsEnabled = false;
                USB_Connect.Content = "Connect Device";
                lastTest.Items.Add(DateTime.Now.ToLongTimeString()+" - Disconnected");
            })
            );
        }

        /// <summary>
        /// Called when the USB device is connected
        /// </summary>
        void DeviceOnConnected()
        {            
            Dispatcher.Invoke(new Action(() => {

                Start_Test.IsEnabled = true;
                USB_Connect.Content = "Disconnect Device";
                lastTest.Items.Add(DateTime.Now.ToLongTimeString() + " - Connected");

            }));
        }

        private void USB_Connect_Click(object sender, RoutedEventArgs e)
        {
            // Connection state is read from the button text, which the connect and disconnect
            // callbacks switch.
            if ((string)USB_Connect.Content == "Disconnect Device")
            {
                Device.Disconnect();
            }
            else
            {
                // Each connect creates a new device, and the handlers are attached before Connect
                // so its connection event is caught.
                Device = new UsbHidDevice(0x04CC, 0x1235);

                Device.OnConnected += DeviceOnConnected;
                Device.OnDisConnected += DeviceOnDisConnected;
                Device.DataReceived += DeviceDataReceived;

                if (!Device.Connect())
                {
                    this.Dispatcher.Invoke(new Action(() => MessageBox.Show("Lookout USB device not found, please make sure your have your device in USB test mode and plugged in before connecting.","No USB Device Found",MessageBoxButton.OK,MessageBoxImage.Information)));

                }
                else
                {
                    //Succesfully connect to the device!
                }
            }
        }

        private void added(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Scrolls each newly added log line into view.
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                lastTest.ScrollIntoView(e.NewItems[0]);
            }
        }
    }
}
