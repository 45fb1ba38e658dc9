namespace Ralsaza.RegistreraConfig.Version.B1
{
	using Ralsaza.RegistreraConfig.Protocol;
	using Ralsaza.RegistreraConfig.Version;
	using Ralsaza.RegistreraConfig.Version.Interface;

	/// <summary>
	/// Mifare configuration for B1 firmware; defaults read the UID with key A and an output length
	/// of 14.
	/// </summary>
	internal class MifareConfiguration : IMifareConfigurationB1
	{
		/// <summary>
		/// The five data blocks are created once and cannot be replaced, only their contents
		/// changed.
		/// </summary>
		public DataBlock Block1 { get; } = new DataBlock();

		public DataBlock Block2 { get; } = new DataBlock();

		public DataBlock Block3 { get; } = new DataBlock();

		public DataBlock Block4 { get; } = new DataBlock();

		public DataBlock Block5 { get; } = new DataBlock();

		/// <summary>
		///    Configure mode, Normal mode, Inverted mode
		/// </summary>
		public byte ConfigurationMode { get; set; } = 0x00;

		/// <summary>
		/// Bit 6,7 is reserved and should be set to 0
		/// Bit 3,4,5,   rfu
		/// Bit 1,2  00=Disabled
		///          01=Old Hitag mode
		///          10=Old LEGIC Mode
		///          11=Old EM Mode
		/// Bit 0    rfu=0
		/// </summary>
		public byte EmMfConfig { get; set; } = 0x00;

		/// <summary>
		///    Function mode change
		/// </summary>
		public byte FunctionModeChange { get; set; } = 0x00;

		/// <summary>
		/// Key and MadKey start as new empty keys so they are never null unless a caller assigns
		/// null.
		/// </summary>
		public Key Key { get; set; } = new Key();

		public Key MadKey { get; set; } = new Key();

		/// <summary>
		/// An empty name starts the configuration without a user name.
		/// </summary>
		public string Name { get; set; } = string.Empty;

		public MifareConfiguration()
		{
			CType = ConfigType.UId;
			KeyType = KeyType.KeyA;
			OutputLength = 14;
		}

		public byte ApplicationCode { get; set; }

		public byte Block { get; set; }

		public ConfigType CType { get; set; }

		public byte FullId { get; set; }

		public byte FunctionCluster { get; set; }

		public bool HexadecimalOutput { get; set; }

		public KeyType KeyType { get; set; }

		public byte OutputLength { get; set; }

		public bool ReversedOrder { get; set; }

		public byte Sector { get; set; }
	}
}
