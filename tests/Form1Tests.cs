/*
 * Checks that opening the main window fills the calibration grid from the values stored under the
 * application's user registry key, and not from the values held in memory.
 */
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace IW7300Tool.Tests
{
    public class Form1Tests
    {
        [Fact]
        public void The_main_window_opens_with_the_stored_calibration_in_its_grid()
        {
            RegistryKey key = Application.UserAppDataRegistry;
            // Non-default values are stored and then reset in memory, so the grid can show 3900
            // and 4700 only if Load read the registry.
            ADCValues.B[1] = 3900;
            ADCValues.R0[2] = 4700;
            ADCValues.SaveReg(key);
            ADCValues.B[1] = ADCValues.DEFAULT_B;
            ADCValues.R0[2] = ADCValues.DEFAULT_R0;
            try
            {
                using (Form1 form = new Form1())
                {
                    // Showing the form raises Load, which builds the grid.
                    form.Show();
                    DataGridView grid = (DataGridView)form.Controls.Find("calibrationGridView", true)[0];
                    // Column 0 holds B and column 1 holds R0, with one row per sensor.
                    Assert.Equal(3900, grid[0, 1].Value);
                    Assert.Equal(4700, grid[1, 2].Value);
                    for (int i = 0; i < 3; i++)
                    {
                        Assert.Equal(ADCValues.B[i], grid[0, i].Value);
                        Assert.Equal(ADCValues.R0[i], grid[1, i].Value);
                        Assert.Equal(ADCValues.R1[i], grid[2, i].Value);
                    }
                }
            }
            finally
            {
                // Removes the stored values and reloads, so the static arrays match the emptied
                // key.
                foreach (string name in key.GetValueNames()) { key.DeleteValue(name); }
                ADCValues.LoadReg(key);
            }
        }
    }
}
