/*
 * The ANDI chromatography netCDF file: the attributes a record keeps and its signal.
 */
using System;
using System.Collections.Generic;

namespace U2000.data
{
    public class cdf
    {
        public string experiment_title = "", separation_experiment_type = "", detector_name = "", detector_unit = "";
        public string detection_method_name = "", detection_method_comments = "", injection_date_time_stamp = "";
        public string retention_unit = "", operator_name = "";
        public float sample_injection_volume, actual_delay_time, sample_amount = 1;
        public float actual_sampling_interval, actual_run_time_length;
        public List<float> ordinate_values = new List<float>();

        public bool Load(string file, bool b) { throw new NotImplementedException(); }
        public bool Save(ref string file) { throw new NotImplementedException(); }
    }
}
