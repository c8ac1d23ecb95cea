using System.Collections;
using CpsHelper.Comm;
using CpsHelper.Spec;
using Xunit;
using ZentaRo.Core;
using ZentaRo.Utils;

namespace ZentaRo.Tests
{
    /// <summary>
    /// The serial stream and the read tables are static: these tests run alone.
    /// </summary>
    [CollectionDefinition(nameof(RadioFamiliesTests), DisableParallelization = true)]
    public class RadioStandInCollection { }

    /// <summary>
    /// One model of each protocol family read and written as the shell does it (CpsService
    /// HandShake, then Read or Write) against the radio stand-in: each job reports Success, and a
    /// value changed in the table the pages edit is written and comes back on the next read.
    /// The stand-in starts with zeroed memory (several models do not decode all-FF memory).
    /// </summary>
    [Collection(nameof(RadioFamiliesTests))]
    public class RadioFamiliesTests
    {
        [Theory]
        [InlineData("RT97P")]
        public Task ClassicClone(string spec) => RoundTrip(spec, () => MivaVik_ReadAndWrite.hashTable, "ChannelData", "ReciverFre", 446.5);

        [Theory]
        [InlineData("RT22T")]
        public Task NewClone(string spec) => RoundTrip(spec, () => MivaVik_ReadAndWrite_New.hashTable, "RT22T_ChannelData", "ReciverFre", 446.5);

        [Theory]
        [InlineData("SYVENEX")]
        public Task RdtpWholeImage(string spec) => RoundTrip(spec, () => SYVENEXCps.SYVENEX_Table, "SYVENEX_SettingsData", "Threshold_Vox", 5);

        [Theory]
        [InlineData("SYVENEX5", "SYVENEX5_SettingData")]
        [InlineData("RB58F", "RB58_SettingData")]
        public Task RdtpItems(string spec, string key) => RoundTrip(spec, () => RDTP_RRCP_ReadAndWrite.hashTable, key, "SquelchLevel", 5);

        [Fact]
        public Task RdtpSelfContained_RA88() => RoundTrip("RA88", () => RA88Cps.RA88_Table, "RA88_SettingsData", "SquelchLevel", 5);

        [Fact]
        public Task RdtpSelfContained_HA1UV() => RoundTrip("HA1UV", () => HA1UVCps.HA1UV_Table, "HA1UV_SettingsData", "BatteryMode", 2);

        [Fact]
        public Task RdtpSelfContained_RB58() => RoundTrip("RB58", () => RB58Cps.RB58_Table, "RB58_SettingsData", "SquelchLevel", 5);

        [Fact]
        public Task RdtpImageReadItemWrite_HA1G() => RoundTrip("HA1G", () => HA1GCps.HA1G_Table, "HA1G_SettingsData", "BatteryMode", 3);

        /// <summary>HA1G's squelch level is written in the half of its byte the read takes it from (the high nibble).</summary>
        [Fact]
        public Task RdtpImageReadItemWrite_HA1G_SquelchLevel() => RoundTrip("HA1G", () => HA1GCps.HA1G_Table, "HA1G_SettingsData", "SquelchLevel", 5);

        [Fact]
        public Task H1Family_NR40() => RoundTrip("NR40", () => NR40Cps.NR40_Table, "NR40_SetRadio", "Normal_Level", 5);

        /// <summary>A radio of zeros has every list empty: each is written as one empty page.</summary>
        [Fact]
        public Task H1Family_H1() => RoundTrip("H1", () => H1Cps.H1_Table, "H1_SetRadio", "Normal_Level", 5);

        /// <summary>
        /// Read, set the property of table[key] (its first entry for a list), write, put the old
        /// value back in the table, read again: the value read is the one written.
        /// </summary>
        internal static async Task RoundTrip(string spec, Func<Hashtable> table, string key, string property, object value, string args = "--fill 00")
        {
            object Entry() => table()[key] is IList list ? list[0] : table()[key];
            object Get() => Entry().GetType().GetProperty(property)!.GetValue(Entry());
            void Set(object v) => Entry().GetType().GetProperty(property)!.SetValue(Entry(), v);

            var (radio, link) = await ShellJobsTests.StartRadio(spec, args);
            try
            {
                await Job(link, spec, read: true);
                var old = Get();
                Assert.NotEqual(value, old);
                Set(value);
                await Job(link, spec, read: false);
                Set(old);
                await Job(link, spec, read: true);
                Assert.Equal(value, Get());
            }
            finally
            {
                radio.Kill();
                radio.Dispose();
                File.Delete(link);
            }
        }

        /// <summary>
        /// HandShake with the password the shell sends when none is stored, then Read or Write;
        /// the progress callback must report Success.
        /// </summary>
        internal static async Task Job(string link, string spec, bool read)
        {
            var done = new TaskCompletionSource<string>(TaskCreationOptions.RunContinuationsAsynchronously);
            Func<string, int, int, Task> progress = (status, p, t) =>
            {
                if (status is "Success" or "Fail") done.TrySetResult(status);
                return Task.CompletedTask;
            };
            Assert.True(CpsService.HandShake(link, spec, PasswordUtil.GetPwd("", "", read)).Success);
            if (read) await CpsService.Read(link, spec, progress);
            else await CpsService.Write(link, spec, progress);
            Assert.Equal("Success", await done.Task.WaitAsync(TimeSpan.FromSeconds(60)));
        }
    }
}
