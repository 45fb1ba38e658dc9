/*
 * Checks the slot-record packets, the name encoder and the key checks directly, with no form or
 * reader involved. One sector configuration per version is turned into bytes and compared where
 * the three layouts agree. It is then parsed back from the 60 bytes the reader keeps. Name codes
 * and key rules are tested on single packets.
 */
using System;
using System.Linq;
using Ralsaza.RegistreraConfig.Protocol;
using Ralsaza.RegistreraConfig.Protocol.Exceptions;
using Ralsaza.RegistreraConfig.Version.Interface;
using Xunit;
using A3 = Ralsaza.RegistreraConfig.Version.A3;
using A6 = Ralsaza.RegistreraConfig.Version.A6;
using B1 = Ralsaza.RegistreraConfig.Version.B1;

namespace Ralsaza.RegistreraConfig.Tests
{
    /// <summary>
    /// The rules the Mifare dialogs and copy panels rest on: slot record layout, name encoding,
    /// key validity.
    /// </summary>
    public class ProtocolRulesTests
    {
        /// <summary>
        /// Fills a configuration as a sector type with key 1..6, sector 9, block 2 and data end 3.
        /// Its 17-character name is longer than the name field of any version.
        /// </summary>
        private static T Sector<T>(T c) where T : IMifareConfiguration
        {
            c.CType = ConfigType.Sector;
            c.Key = new Key(1, 2, 3, 4, 5, 6);
            c.Sector = 9;
            c.Block = 2;
            c.Name = "abcdefghijklmnopq";
            c.Block1.End = 3;
            return c;
        }

        [Fact]
        public void SlotRecordLayoutPerVersionEchoesBackWithNameCutToItsField()
        {
            // The A6 and B1 extra bytes get distinct values, 1, 2, 7 and 2, 3, 1, so their
            // positions after the name can be located.
            var a6 = Sector(new A6.MifareConfiguration { FunctionModeChange = 1, ConfigurationMode = 2, EmMfConfig = 7 });
            var b1 = Sector(new B1.MifareConfiguration { FunctionModeChange = 2, ConfigurationMode = 3, EmMfConfig = 1 });
            var wires = new[]
            {
                new Protocol.A3.Configuration2RegPacket(A3.MifareConfigurationNumber.Third, Sector(new A3.MifareConfiguration())).CreateByteArray(),
                new Protocol.A6.Configuration2RegPacket(A6.MifareConfigurationNumber.Third, a6).CreateByteArray(),
                new Protocol.B1.Configuration2RegPacket(B1.MifareConfigurationNumber.Third, b1).CreateByteArray()
            };
            // name start and length on the wire; A6 and B1 put FullId before the name.
            int[] nameAt = { 39, 40, 40 }, nameLen = { 10, 10, 15 };
            for (int v = 0; v < 3; v++)
            {
                var w = wires[v];
                // All three versions agree on the first 12 bytes: the key's six bytes at 3..8,
                // sector 9 at 10 and block 2 at 11. Byte 24 holds data end 3.
                Assert.Equal(new byte[] { 0, 2, 1, 1, 2, 3, 4, 5, 6, 0, 9, 2 }, w.Take(12));
                Assert.Equal(3, w[24]);
                Assert.Equal(4, w[nameAt[v]]);                          // 'A'
                // 'A' is code 4 and each later letter is one more. The last letter kept in a
                // 10-character field is therefore 'J' = 13 = 3 + 10, and in B1's 15-character
                // field it is 'O' = 18.
                Assert.Equal(3 + nameLen[v], w[nameAt[v] + nameLen[v] - 1]); // last character kept
            }
            // A6 puts its three mode bytes right after its name (40 + 10 = 50), and B1 right after
            // its longer name (40 + 15 = 55).
            Assert.Equal(new byte[] { 1, 2, 7 }, wires[1].Skip(50).Take(3));
            Assert.Equal(new byte[] { 2, 3, 1 }, wires[2].Skip(55).Take(3));

            // The reader stores wire[2..61] and answers it as the payload of ReadMfCfg.
            Func<byte[], byte[]> held = w => w.Skip(2).Take(60).ToArray();
            // Parsing the kept bytes returns the name cut to the field length and upper cased,
            // with the type, sector and data end unchanged.
            IMifareConfiguration[] back =
            {
                new Protocol.A3.ReadMifareConfigurationResponsePacket(held(wires[0])),
                new Protocol.A6.ReadMifareConfigurationResponsePacket(held(wires[1])),
                new Protocol.B1.ReadMifareConfigurationResponsePacket(held(wires[2]))
            };
            for (int v = 0; v < 3; v++)
            {
                Assert.Equal("ABCDEFGHIJKLMNOPQ".Substring(0, nameLen[v]), back[v].Name);
                Assert.Equal(ConfigType.Sector, back[v].CType);
                Assert.Equal(9, back[v].Sector);
                Assert.Equal(3, back[v].Block1.End);
            }
        }

        [Fact]
        public void NameCodesAreKeyboardUsageIdsAndOtherCharactersAreRefused()
        {
            var encoder = new Protocol.Base.StringEncoder();
            // Position 6 lies past the end of the six-character string and yields 0. The other
            // codes are keyboard usage ids: A = 4, Z = 29, 1 = 30, 9 = 38, 0 = 39, space = 44.
            Assert.Equal(new byte[] { 4, 29, 30, 38, 39, 44, 0 }, Enumerable.Range(0, 7).Select(i => encoder.GetByteAtPos("AZ190 ", i)));
            // GetCharFromByte reverses these codes back to the same characters.
            Assert.Equal("AZ190 ", new string(new byte[] { 4, 29, 30, 38, 39, 44 }.Select(encoder.GetCharFromByte).ToArray()));

            var config = new A6.MifareConfiguration { Name = "door-1" };
            var packet = new Protocol.A6.Configuration2RegPacket(A6.MifareConfigurationNumber.First, config);
            // The packet upper cases the name when it is constructed. The unsupported '-' is
            // refused only in CreateByteArray, and the exception message quotes it.
            Assert.Equal("DOOR-1", packet.Name);
            Assert.Contains("'-'", Assert.Throws<Exceptions.GenericException>(() => packet.CreateByteArray()).Message);
        }

        [Fact]
        public void SectorAndMadNeedFullKeysWhileUidSendsZeroKey()
        {
            var key = new byte?[] { 1, 2, 3, 4, 5, null };
            // A key with a blank byte and a key made with no bytes are both invalid.
            Assert.False(new Key(key).IsValid);
            Assert.False(new Key().IsValid);

            var sector = new B1.MifareConfiguration { CType = ConfigType.Sector, Key = new Key(key) };
            // For sector and MAD configurations the key check runs in the packet constructor,
            // before any bytes are built. MAD also checks MadKey and reports a failure there with
            // its own message.
            Assert.Equal(Resources.ErrorMessages.NoValidKey,
                Assert.Throws<NoValidKeyException>(() => new Protocol.B1.Configuration2RegPacket(B1.MifareConfigurationNumber.First, sector)).Message);

            var mad = new B1.MifareConfiguration { CType = ConfigType.Mad, Key = new Key(1, 2, 3, 4, 5, 6), MadKey = new Key(key) };
            Assert.Equal(Resources.ErrorMessages.NoValidMadKey,
                Assert.Throws<NoValidKeyException>(() => new Protocol.B1.Configuration2RegPacket(B1.MifareConfigurationNumber.First, mad)).Message);

            var uid = new B1.MifareConfiguration();
            // A configuration with nothing set still builds. Bytes 3..8, which carry the key for
            // sector configurations, are all zero.
            var wire = new Protocol.B1.Configuration2RegPacket(B1.MifareConfigurationNumber.First, uid).CreateByteArray();
            Assert.Equal(new byte[6], wire.Skip(3).Take(6));
        }
    }
}
