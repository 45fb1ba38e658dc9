/*
 * Shared base for device configurators. It owns one RegistreraCommunicator and updates its contact
 * and old-device flags from that communicator's events. It raises ChangeStatusText whenever Status
 * is set, and formats the stored firmware byte as a version string.
 */
namespace Ralsaza.RegistreraConfig.Version
{
	using System;
	using System.Windows.Forms;

	using Ralsaza.RegistreraConfig.Communication;
	using Ralsaza.RegistreraConfig.Resources;

	internal abstract class RegistreraConfiguratorBase
	{
		public event EventHandler ChangeStatusText;
		public event EventHandler StateChanged;

		public bool CommunicationInProgress
		{
			get { return _communicationInProgress; }
		}

		public bool ContactWithOldDevice
		{
			get { return _oldDevice; }
		}

		public bool ContactWithRegistrera
		{
			get { return _contactWithRegistrera; }
		}

		public string RegistreraVersion
		{
			get
			{
				// Shows Unknown until there is contact and a firmware byte has been stored.
				if (!ContactWithRegistrera || !_firmwareVersion.HasValue)
				{
					return GeneralStrings.Unknown;
				}

				return VersionString(_firmwareVersion.Value);
			}
		}

		public string Status
		{
			get { return _status; }
			protected set
			{
				_status = value;
				OnChangeStatusText();
			}
		}

		/// <summary>
		/// True only when at least one handler is subscribed to StateChanged.
		/// </summary>
		public bool IsEventHandlerRegistered()
		{
			if (StateChanged != null && StateChanged.GetInvocationList() != null &&
				StateChanged.GetInvocationList().Length > 0)
			{
				return true;
			}

			return false;
		}

		protected virtual void OnChangeStatusText()
		{
			ChangeStatusText?.Invoke(this, EventArgs.Empty);
		}

		protected virtual void OnStateChanged()
		{
			StateChanged?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// Status is set first, so listeners get the message through ChangeStatusText before the
		/// modal box blocks.
		/// </summary>
		protected void ShowErrorMessage(string title, string message)
		{
			Status = message;
			MessageBox.Show(message, title, MessageBoxButtons.OK, MessageBoxIcon.Hand);
		}

		/// <summary>
		/// The top five bits give a letter counted from 'A' (65), and the low three bits give a
		/// digit. For example, 0x1A gives (0x18 &gt;&gt; 3) = 3, so 'D', and 0x1A &amp; 7 = 2, so
		/// the result is "D2".
		/// </summary>
		private static string VersionString(byte versionbyte)
		{
			char letter = (char)(((0xf8 & versionbyte) >> 3) + 65);
			byte digit = (byte)((0x07 & versionbyte));
			return letter + digit.ToString();
		}

		/// <summary>
		/// Contact is cleared when the device is not found and set again by the next successful
		/// packet.
		/// </summary>
		private void Communicator_DeviceNotFound(object sender, EventArgs e)
		{
			_contactWithRegistrera = false;
		}

		/// <summary>
		/// Nothing in this class resets this flag once it is set.
		/// </summary>
		private void Communicator_OldDevice(object sender, EventArgs e)
		{
			_oldDevice = true;
		}

		private void Communicator_PacketSentSuccessfully(object sender, EventArgs e)
		{
			_contactWithRegistrera = true;
		}

		/// <summary>
		/// Field initializers run before this body, so communicator already exists when the
		/// handlers are attached.
		/// </summary>
		protected RegistreraConfiguratorBase()
		{
			//subscribe to the communication events from the communicator.
			communicator.PacketSentSuccessfully += Communicator_PacketSentSuccessfully;
			communicator.DeviceNotFound += Communicator_DeviceNotFound;
			communicator.OldDevice += Communicator_OldDevice;
		}

		#region protected fields

		protected readonly RegistreraCommunicator communicator = new RegistreraCommunicator();

		/// <summary>
		/// Protected state that derived configurators read and write directly. The public
		/// properties above only expose it.
		/// </summary>
		protected bool _communicationInProgress = false;

		protected bool _configCardCreationInProgress = false;

		protected bool _contactWithRegistrera;

		protected byte? _firmwareVersion;

		protected bool _oldDevice;

		protected readonly Worker _worker = new Worker();

		protected string _status = string.Empty;

		#endregion
	}
}
