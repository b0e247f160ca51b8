/*
 * Turns one comma-separated line of nine raw ADC counts into drain voltage, shunt current, power,
 * three thermistor temperatures and two thermal resistances, and writes them back out as a CSV
 * row. Each instance keeps only the raw counts and its time stamp, and every physical value is
 * recomputed on each property read. The thermistor constants sit in static arrays shared by all
 * instances, so LoadReg changes the temperatures of every sample, including ones already built.
 */
using System;
using Microsoft.Win32;


namespace IW7300Tool
{
    class ADCValues
    {

        public static int T0 = 25;
        public static int DEFAULT_B = 3984; //[K]
        public static int DEFAULT_R0 = 10000; //[ohm]
        public static int DEFAULT_R1 = 8200; //[ohm]
        public static double R_SHUNT = 0.05; //[ohm]
        public static int R_IN = 100; //[ohm]
        public static int R_OUT = 1800; //[ohm]


        public static double V_AGND = 2.08;

        /// <summary>
        /// Index 0, 1 and 2 serve t1, t2 and t3, and each entry holds its default until LoadReg
        /// runs.
        /// </summary>
        public static int[] B = { DEFAULT_B, DEFAULT_B, DEFAULT_B };
        public static int[] R0 = { DEFAULT_R0, DEFAULT_R0, DEFAULT_R0 };
        public static int[] R1 = { DEFAULT_R1, DEFAULT_R1, DEFAULT_R1 };

        public static int V_CAL = 3;

        /// <summary>
        /// A missing registry value falls back to its default, while a stored value that is not an
        /// integer makes the cast throw.
        /// </summary>
        public static void LoadReg(RegistryKey regkey)
        {
            ADCValues.R0[0] = (int)regkey.GetValue("R0[0]", ADCValues.DEFAULT_R0);
            ADCValues.R0[1] = (int)regkey.GetValue("R0[1]", ADCValues.DEFAULT_R0);
            ADCValues.R0[2] = (int)regkey.GetValue("R0[2]", ADCValues.DEFAULT_R0);
            ADCValues.R1[0] = (int)regkey.GetValue("R1[0]", ADCValues.DEFAULT_R1);
            ADCValues.R1[1] = (int)regkey.GetValue("R1[1]", ADCValues.DEFAULT_R1);
            ADCValues.R1[2] = (int)regkey.GetValue("R1[2]", ADCValues.DEFAULT_R1);
            ADCValues.B[0] = (int)regkey.GetValue("B[0]", ADCValues.DEFAULT_B);
            ADCValues.B[1] = (int)regkey.GetValue("B[1]", ADCValues.DEFAULT_B);
            ADCValues.B[2] = (int)regkey.GetValue("B[2]", ADCValues.DEFAULT_B);
        }

        public static void SaveReg(RegistryKey regkey)
        {
            regkey.SetValue("R0[0]", ADCValues.R0[0]);
            regkey.SetValue("R0[1]", ADCValues.R0[1]);
            regkey.SetValue("R0[2]", ADCValues.R0[2]);
            regkey.SetValue("R1[0]", ADCValues.R1[0]);
            regkey.SetValue("R1[1]", ADCValues.R1[1]);
            regkey.SetValue("R1[2]", ADCValues.R1[2]);
            regkey.SetValue("B[0]", ADCValues.B[0]);
            regkey.SetValue("B[1]", ADCValues.B[1]);
            regkey.SetValue("B[2]", ADCValues.B[2]);
        }

        public long etime;
        public int adc_t1;
        public int adc_t2;
        public int adc_t3;
        public int adc_v_drain;
        public int adc_i_shunt;
        public int adc_i_shunt_os;
        public int adc_v_3;
        public int adc_agnd;
        public int adc_cmp_ref;

        /// <summary>
        /// Fields are read by position in the order t1, t2, t3, drain, shunt, shunt offset, v_3,
        /// agnd, cmp_ref, so fewer than nine fields or a non-integer field throws.
        /// </summary>
        public ADCValues(long et, string csv)
        {
            etime = et;
            string[] str = csv.Replace("\r\n", "").Split(',');
            adc_t1 = int.Parse(str[0]);
            adc_t2 = int.Parse(str[1]);
            adc_t3 = int.Parse(str[2]);
            adc_v_drain = int.Parse(str[3]);
            adc_i_shunt = int.Parse(str[4]);
            adc_i_shunt_os = int.Parse(str[5]);
            adc_v_3 = int.Parse(str[6]);
            adc_agnd = int.Parse(str[7]);
            adc_cmp_ref = int.Parse(str[8]);
        }

        /// <summary>
        /// Counts per volt, taken from the v_3 reading against AGND: with adc_v_3 1920 and adc_agnd
        /// 1000, k_v is 920 / 0.92 = 1000.
        /// </summary>
        public double k_v
        {
            get
            {
                return ((double)adc_v_3 - adc_agnd) / (V_CAL - V_AGND);
            }
        }

        public double vdd
        {
            get
            {
                return (((double)adc_cmp_ref - adc_agnd) / k_v + V_AGND) * 2.005;
            }
        }

        /// <summary>
        /// With the constants shown this is 0.05 * 1800 / 100 = 0.9 ohm, so a calc_v result of 0.45
        /// V gives an i_shunt of 0.5 A.
        /// </summary>
        private double R_PSEUDO
        {
            get
            {
                return R_SHUNT * R_OUT / R_IN;
            }
        }

        /// <summary>
        /// Subtracts both AGND and the stored offset count before converting to volts, and unlike
        /// the other channels adds no V_AGND.
        /// </summary>
        private double calc_v()
        {
            return ((double)adc_i_shunt - adc_agnd - adc_i_shunt_os) / k_v;
        }

        /// <summary>
        /// Beta equation with T0 turned into kelvin by adding 273: when r equals r0 the log is zero
        /// and the result is exactly T0, 25.
        /// </summary>
        private double calc_t(double r, int r0, int b)
        {
            return (double)b * (T0 + 273) / (Math.Log(r / r0) * (T0 + 273) + b) - 273;
        }

        /// <summary>
        /// d is the channel voltage, and the resistance comes from solving d = vdd * r / (r + r1)
        /// for r before it goes to calc_t.
        /// </summary>
        private double to_tmp(int adc_t, int b, int r0, int r1)
        {
            double d = ((double)adc_t - adc_agnd) / k_v + V_AGND;
            return calc_t(d * r1 / (vdd - d), r0, b);
        }

        public double p{
            get{
                return v_drain * i_shunt;
            }
        }

        /// <summary>
        /// Temperature drop from t2 to t3 per watt; a p of zero gives infinity or NaN here.
        /// </summary>
        public double theta
        {
            get
            {
                return (t2 - t3) / p;
            }
        }

        public double theta_c_h
        {
            get
            {
                return (t1 - t2) / p;
            }
        }

        public double t1
        {
            get
            {
                return to_tmp(adc_t1, ADCValues.B[0], ADCValues.R0[0], ADCValues.R1[0]);
            }
        }

        public double t2
        {
            get
            {
                return to_tmp(adc_t2, ADCValues.B[1], ADCValues.R0[1], ADCValues.R1[1]);
            }
        }

        public double t3
        {
            get
            {
                return to_tmp(adc_t3, ADCValues.B[2], ADCValues.R0[2], ADCValues.R1[2]);
            }
        }

        public double v_drain
        {
            get
            {
                return (((double)adc_v_drain - adc_agnd) / k_v + V_AGND) * 3.2;
            }
        }

        public double i_shunt
        {
            get
            {
                return calc_v()/(R_PSEUDO);
            }
        }

        public string csv_headder(){
            return "elapsed time, drain voltage, drain current, power, Tc, Th, Ta, theta_c-h, theta_h-a";
        }

        public string to_csv()
        {
            string s = "";

            s += etime;
            s += "," + string.Format("{0:0.00}", v_drain);
            s += "," + string.Format("{0:0.00}", i_shunt);
            s += "," + string.Format("{0:0.00}", p);
            s += "," + string.Format("{0:0.00}", t1);
            s += "," + string.Format("{0:0.00}", t2);
            s += "," + string.Format("{0:0.00}", t3);

            // Thermal resistances are written as 0 below 0.1 W or when negative, so near-zero
            // power never prints huge or sign-flipped values.
            if (p < 0.1 || theta_c_h < 0) { s += ",0"; } else { s += "," + string.Format("{0:0.00}", theta_c_h); }
            if (p < 0.1 || theta < 0) { s += ",0";  } else { s += "," + string.Format("{0:0.00}", theta); }

            return s;
        }
    }

}
