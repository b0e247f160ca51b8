/*
 * Checks how ADCValues parses fixed sample lines and writes them as CSV. It also checks that the
 * static calibration arrays survive a round trip through a registry key and affect samples already
 * built. Both tests change shared static state, so parallel test runs are disabled, and the second
 * test restores the default arrays in a finally block.
 */
using System;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace IW7300Tool.Tests
{
    public class ADCValuesTests
    {
        /// <summary>
        /// A full sample line has nine comma-separated fields.
        /// </summary>
        private const string LINE = "1500,1600,1700,3125,2980,0,3000,2080,1646";

        [Fact]
        public void A_sample_gives_its_csv_row()
        {
            ADCValues v = new ADCValues(1234, LINE);
            Assert.Equal("1234,10.00,1.00,10.00,33.74,30.89,28.11,0.28,0.28", v.to_csv());
            // The header and each row must have the same number of columns.
            Assert.Equal(v.to_csv().Split(',').Length, v.csv_headder().Split(',').Length);
            // Under 0.1 W, and where a theta is negative, the thetas are written 0.
            Assert.Equal("1234,10.00,0.00,0.03,33.74,30.89,28.11,0,0",
                new ADCValues(1234, "1500,1600,1700,3125,2083,0,3000,2080,1646").to_csv());
            Assert.Equal("1234,9.60,0.01,0.11,25.36,25.64,25.91,0,0",
                new ADCValues(1234, "1800,1790,1780,3000,2100,10,3000,2080,1646").to_csv());
            // These two exceptions are the ones show_line catches to drop bad lines.
            Assert.Throws<IndexOutOfRangeException>(() => new ADCValues(0, "1500,1600,1700"));
            Assert.Throws<FormatException>(() => new ADCValues(0, "1500,1600,1700,3125,2980,0,3000,2080,x"));
        }

        [Fact]
        public void The_calibration_comes_back_from_the_registry_and_changes_samples()
        {
            RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\ThermalToolTests");
            try
            {
                ADCValues v = new ADCValues(0, LINE);
                double t1 = v.t1;
                for (int i = 0; i < 3; i++)
                {
                    ADCValues.B[i] = 3000 + i;
                    ADCValues.R0[i] = 5000 + i;
                    ADCValues.R1[i] = 7000 + i;
                }
                // An existing sample reads the calibration when t1 is read, so changing the arrays
                // changes its value.
                Assert.NotEqual(t1, v.t1, 2);
                ADCValues.SaveReg(key);
                // The arrays are zeroed so that only LoadReg can bring the saved values back.
                ADCValues.B = new int[3];
                ADCValues.R0 = new int[3];
                ADCValues.R1 = new int[3];
                ADCValues.LoadReg(key);
                Assert.Equal(new[] { 3000, 3001, 3002 }, ADCValues.B);
                Assert.Equal(new[] { 5000, 5001, 5002 }, ADCValues.R0);
                Assert.Equal(new[] { 7000, 7001, 7002 }, ADCValues.R1);
            }
            finally
            {
                key.Close();
                // Removes the test key even when an assertion fails.
                Registry.CurrentUser.DeleteSubKeyTree(@"Software\ThermalToolTests");
                // Restores the defaults for later tests.
                ADCValues.B = new[] { ADCValues.DEFAULT_B, ADCValues.DEFAULT_B, ADCValues.DEFAULT_B };
                ADCValues.R0 = new[] { ADCValues.DEFAULT_R0, ADCValues.DEFAULT_R0, ADCValues.DEFAULT_R0 };
                ADCValues.R1 = new[] { ADCValues.DEFAULT_R1, ADCValues.DEFAULT_R1, ADCValues.DEFAULT_R1 };
            }
        }
    }
}
