/*
 * Holds a read-only snapshot of the settings needed to copy Mifare data, converting the key and
 * key type to plain bytes when it is built.
 */
namespace Ralsaza.RegistreraConfig.Version
{
	using System;

	using Ralsaza.RegistreraConfig.Protocol;

	public class CopyMfDataBase
	{
		/// <summary>
		///    Constructs and initializes a new instance of the <see cref="CopyMfDataBase" /> class.
		/// </summary>
		public CopyMfDataBase(Key key, KeyType keyType, byte sector, byte block, byte functionModeChange, byte configurationModeChange, byte emMfConfig)
		{
			// The key's bytes are nullable, so any byte left unset becomes 0.
			Key = Array.ConvertAll(key.ByteArray, x => x.GetValueOrDefault());
			// Stores the key type's underlying enum value, truncated to a byte.
			KeyType = (byte)keyType;
			Sector = sector;
			Block = block;
			FunctionModeChange = functionModeChange;
			ConfigurationModeChange = configurationModeChange;
			EmMfConfig = emMfConfig;
		}

		public byte Block { get; }
		public byte ConfigurationModeChange { get; }
		public byte EmMfConfig { get; }
		public byte FunctionModeChange { get; }
		public byte[] Key { get; }
		public byte KeyType { get; }
		public byte Sector { get; }
	}
}
