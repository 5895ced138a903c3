/*
 * Drives a signal generator over an FTDI USB serial link with short ASCII text commands, and
 * reports device status and measured frequency through the FrequencyMeasured event.
 * CompatibleDevicesSearch finds and opens the device, but nothing here assigns FtdiDevice; until
 * it is set, SendData returns false. Each setter formats a letter-prefixed command and goes
 * through SendData. A write failure there clears DeviceStateConnected and raises "Lost". A timer,
 * controlled by Start/StopFrequencyMeasurement, polls the device every 1.5 seconds, and
 * SetFrequency depends on the waveform last chosen through SetForm.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using FTD2XX_NET;
using System.Timers;

namespace Generator
{
	class ComPortDataTransmit
	{
		private System.Timers.Timer _timer;
		public FTDI FtdiDevice;
		public event DevicesSearchStateEventHandler FrequencyMeasured;
		private bool _isFrequencyMeasuringNow;
		/// <summary>
		/// Set true when a tagged device is found and false when a write fails.
		/// </summary>
		public bool DeviceStateConnected;
		/// <summary>
		/// Last waveform requested through SetForm, read by SetFrequency to decide on frequency
		/// doubling.
		/// </summary>
		private SignalForm _signalForm;
		Stack<string> _dataQueue = new Stack<string>();
		private bool _frequencyMeasurement;

		public ComPortDataTransmit()
		{
			// AutoReset defaults to true, so Elapsed fires every 1500 ms until
			// StopFrequencyMeasurement.
			_timer = new System.Timers.Timer(1500);
			_timer.Elapsed += _timer_Elapsed;
		}

		/// <summary>
		/// Runs on a thread-pool thread, so WinForms subscribers must marshal to the UI thread. It
		/// sends "M" and raises the event with whatever trimmed reply is already in the receive
		/// buffer.
		/// </summary>
		void _timer_Elapsed(object sender, ElapsedEventArgs e)
		{
			SendData("M");
			uint numBytes = 0;
			FtdiDevice.GetRxBytesAvailable(ref numBytes);
			byte[] dataBuf = new byte[numBytes];
			uint numBytesRead = 0;
			FtdiDevice.Read(dataBuf, numBytes, ref numBytesRead);
			string data = Encoding.UTF8.GetString(dataBuf);
			data = data.Trim();
			// A poll with no reply trims to "" and raises nothing.
			if (FrequencyMeasured != null)
				if (data != "")
				{
					FrequencyMeasured(this, new DevicesFoundArgs(data));
				}
		}

		~ComPortDataTransmit()
        {

        }

        /// <summary>
        /// Returns true only on FT_OK; any other status is treated as a lost device.
        /// </summary>
        bool SendData(string data)
        {
            if (FtdiDevice == null) return false;
            uint numBytesWritten = 0;
            byte[] dataBuf = Encoding.UTF8.GetBytes(data);
            FTDI.FT_STATUS status = FtdiDevice.Write(dataBuf, dataBuf.Length, ref numBytesWritten);
            var res = status == FTDI.FT_STATUS.FT_OK;
            if (res) return true;
            DeviceStateConnected = false;
            if (FrequencyMeasured != null)
                FrequencyMeasured(this, new DevicesFoundArgs("Lost"));
            return false;
        }


		public bool SetFixation(bool fixation)
		{
			return SendData(fixation ? "L1" : "L2");
		}

		public bool SetForm(SignalForm signalForm)
		{
			_signalForm = signalForm;
			switch (signalForm)
			{
				case SignalForm.Sin:
                    return SendData("W1");
				case SignalForm.Triangle:
                    return SendData("W2");
				case SignalForm.HalfPul:
                    return SendData("W3");
				case SignalForm.Pul:
					return SendData("W4");
				case SignalForm.None:
					return SendData("W5");
				default:
					return false;
			}
        }

		public bool SetPhase(double phase)
		{
			// Converts degrees to radians: 90 becomes 1.5707963…, sent as "P1.571".
			phase = phase*Math.PI/180;
            // Forces '.' as decimal separator whatever the current culture.
            var nfi = new System.Globalization.NumberFormatInfo
            {
                NumberDecimalSeparator = "."
            };
            var command = "P" + phase.ToString("F3", nfi);
			return SendData(command);
		}

		public bool SetFrequency(double frequency)
		{
			// Below 1.5 MHz, pulse output is sent at double the frequency as the half-pulse form.
			// For example, with Pul at 1000 Hz this sends "W3" then "F2000.000000000". At or above
			// the limit, or when negative, it switches to "W4" and sends the frequency unchanged.
			if (_signalForm == SignalForm.HalfPul)
			{
				if ((frequency >= 0) && (frequency < 1500000))
				{
					frequency = frequency*2;
				}
				else
				{
					SetForm(SignalForm.Pul);
				}
			}
			else if (_signalForm == SignalForm.Pul)
			{
				if ((frequency >= 0) && (frequency < 1500000))
				{
					frequency = frequency*2;
					SetForm(SignalForm.HalfPul);
				}
				else
				{
                    SetForm(SignalForm.Pul);
				}
			}
            var nfi = new System.Globalization.NumberFormatInfo
            {
                NumberDecimalSeparator = ".", NumberDecimalDigits = 9
            };
            // F9 always gives nine decimals: 1000 becomes "F1000.000000000".
            var command = "F" + frequency.ToString("F9", nfi);
			return SendData(command);
		}

		public void StartFrequencyMeasurement()
		{
			_frequencyMeasurement = true;
			_timer.Start();
		}

		public void StopFrequencyMeasurement()
		{
			_frequencyMeasurement = false;
			_timer.Stop();
		}


		/// <summary>
		/// Returns an open FTDI device at 9600 baud whose EEPROM user area holds the expected tag,
		/// otherwise null. Each outcome is also reported through FrequencyMeasured as "Found" or
		/// "Not found".
		/// </summary>
		public FTDI CompatibleDevicesSearch()
		{
			uint devNumber = 0;
			var myFtdiDevice = new FTDI();

			FTDI.FT_STATUS ftStatus = myFtdiDevice.GetNumberOfDevices(ref devNumber);
			if (ftStatus != FTDI.FT_STATUS.FT_OK)
			{
				if (FrequencyMeasured != null)
					FrequencyMeasured(this, new DevicesFoundArgs("Not found"));
				return null;
			}
			if (devNumber == 0)
			{
				if (FrequencyMeasured != null)
					FrequencyMeasured(this, new DevicesFoundArgs("Not found"));
				return null;
			}

			var dev = new FTDI.FT_DEVICE_INFO_NODE[devNumber];
			ftStatus = myFtdiDevice.GetDeviceList(dev);

			if (ftStatus != FTDI.FT_STATUS.FT_OK)
			{
				if (FrequencyMeasured != null)
					FrequencyMeasured(this, new DevicesFoundArgs("Not found"));
				return null;
			}

			// Only the first non-null node is tested: both the open failure and the tag mismatch
			// break out of the loop.
			foreach (FTDI.FT_DEVICE_INFO_NODE t in dev)
			{
                if (t == null) continue;
			    ftStatus = myFtdiDevice.OpenBySerialNumber(t.SerialNumber);
			    if (ftStatus != FTDI.FT_STATUS.FT_OK)
			    {
			        if (FrequencyMeasured != null)
			            FrequencyMeasured(this, new DevicesFoundArgs("Not found"));
			        break;
			    }

			    myFtdiDevice.SetBaudRate(9600);
                var tag = ReadFromEeprom(myFtdiDevice);
			    if (tag.Contains("DortazoGenerator1.0"))
			    {
			        if (FrequencyMeasured != null)
			            FrequencyMeasured(this, new DevicesFoundArgs("Found"));
			        DeviceStateConnected = true;
			        return myFtdiDevice;
			    }
			    // Closes the non-matching device so it is not left open.
			    myFtdiDevice.Close();
			    if (FrequencyMeasured != null)
			        FrequencyMeasured(this, new DevicesFoundArgs("Not found"));
			    break;
			}
			return null;
		}

		private static string ReadFromEeprom(FTDI myFtdi)
		{
			uint ui32Ptr = 0;
			// Unread bytes stay zero and decode as NUL characters, which is why the caller uses
			// Contains rather than equality.
			var bUserAreaBuffer = new byte[22];
			myFtdi.EEUserAreaSize(ref ui32Ptr);
			myFtdi.EEReadUserArea(bUserAreaBuffer, ref ui32Ptr);
			return Encoding.UTF8.GetString(bUserAreaBuffer);
		}


		public delegate void DevicesSearchStateEventHandler(object source, DevicesFoundArgs arg);

		public class DevicesFoundArgs : EventArgs
		{
			/// <summary>
			/// Holds a status word or the raw measurement reply text.
			/// </summary>
			public String Devices;

			public DevicesFoundArgs(String arg)
			{
				this.Devices = arg;
			}
		}
	}
}
