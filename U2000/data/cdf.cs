/*
 * The ANDI chromatography netCDF file (AIA): the global attributes a record keeps, the run
 * variables and its signal ordinate_values(point_number), read and written through the netCDF
 * C library.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace U2000.data
{
    /// <summary>
    /// Holds one AIA chromatography file in public fields. Load fills them from a file and Save
    /// writes them back; each native call is checked for a zero status, and any other status
    /// becomes a false result.
    /// </summary>
    public class cdf
    {
        /// <summary>
        /// Text fields are read from and written to global text attributes of the same names. Load
        /// keeps a field's current value when its attribute is absent or is not of char type.
        /// </summary>
        public string experiment_title = "", separation_experiment_type = "", detector_name = "", detector_unit = "";
        public string detection_method_name = "", detection_method_comments = "", injection_date_time_stamp = "";
        public string retention_unit = "", operator_name = "";
        /// <summary>
        /// sample_injection_volume and sample_amount are global float attributes, while
        /// actual_delay_time is a scalar variable; sample_amount starts at 1 rather than 0.
        /// </summary>
        public float sample_injection_volume, actual_delay_time, sample_amount = 1;
        /// <summary>
        /// Both are stored as zero-dimension float variables, not as attributes.
        /// </summary>
        public float actual_sampling_interval, actual_run_time_length;
        /// <summary>
        /// Load replaces this list with a new one rather than filling it in place, and its Count
        /// becomes the point_number dimension length on Save.
        /// </summary>
        public List<float> ordinate_values = new List<float>();

        /// <summary>
        /// Reads the file; with infoOnly the signal is left out. A missing attribute or scalar
        /// variable keeps its default. False when the file can't be opened or read, or has no
        /// ordinate_values.
        /// </summary>
        public bool Load(string file, bool infoOnly)
        {
            int nc;
            // A nonzero status means no handle was opened, so returning here, before the try,
            // skips nc_close for a handle that never existed.
            if (nc_open(Native(file), NC_NOWRITE, out nc) != 0) return false;
            try
            {
                // Each field's current value is passed as the fallback, so on a reused instance a
                // missing attribute keeps the previous file's value, not the initializer.
                experiment_title = GetText(nc, "experiment_title", experiment_title);
                separation_experiment_type = GetText(nc, "separation_experiment_type", separation_experiment_type);
                detector_name = GetText(nc, "detector_name", detector_name);
                detector_unit = GetText(nc, "detector_unit", detector_unit);
                detection_method_name = GetText(nc, "detection_method_name", detection_method_name);
                detection_method_comments = GetText(nc, "detection_method_comments", detection_method_comments);
                injection_date_time_stamp = GetText(nc, "injection_date_time_stamp", injection_date_time_stamp);
                retention_unit = GetText(nc, "retention_unit", retention_unit);
                operator_name = GetText(nc, "operator_name", operator_name);
                sample_injection_volume = GetFloat(nc, "sample_injection_volume", sample_injection_volume);
                sample_amount = GetFloat(nc, "sample_amount", sample_amount);
                actual_sampling_interval = GetScalar(nc, "actual_sampling_interval", actual_sampling_interval);
                actual_delay_time = GetScalar(nc, "actual_delay_time", actual_delay_time);
                actual_run_time_length = GetScalar(nc, "actual_run_time_length", actual_run_time_length);
                // With infoOnly the header fields are updated but ordinate_values is left as it
                // was.
                if (infoOnly) return true;

                int varid, ndims, dim;
                IntPtr len;
                // nc_inq_vardimid writes one id per dimension into the single out int, so the
                // ndims == 1 check must come first. A failure here returns false after the header
                // fields have already been overwritten.
                if (nc_inq_varid(nc, "ordinate_values", out varid) != 0
                    || nc_inq_varndims(nc, varid, out ndims) != 0 || ndims != 1
                    || nc_inq_vardimid(nc, varid, out dim) != 0 || nc_inq_dimlen(nc, dim, out len) != 0) return false;
                float[] values = new float[(long)len];
                // For a zero-length dimension the read is skipped and the signal becomes an empty
                // list.
                if (values.Length != 0 && nc_get_var_float(nc, varid, values) != 0) return false;
                ordinate_values = new List<float>(values);
                return true;
            }
            finally { nc_close(nc); }
        }

        /// <summary>
        /// Writes the file (replacing it); a name without the .cdf extension gets it, and file
        /// then holds the name written. False when the library refuses.
        /// </summary>
        public bool Save(ref string file)
        {
            // The check ignores case, so "run.CDF" is kept while "run.txt" and "run" both become
            // "run.cdf"; file is updated even if the create then fails.
            if (!String.Equals(Path.GetExtension(file), ".cdf", StringComparison.OrdinalIgnoreCase))
                file = Path.ChangeExtension(file, ".cdf");
            int nc;
            // Mode 0 creates a classic-format file and overwrites any existing one.
            if (nc_create(Native(file), NC_CLOBBER, out nc) != 0) return false;
            bool ok = Write(nc);
            // nc_close is evaluated first, so it runs even when Write failed, and both must
            // succeed for a true result.
            ok = nc_close(nc) == 0 && ok;
            // A failed write would leave a partial file, so it is removed; when nc_create itself
            // failed, nothing is deleted.
            if (!ok) File.Delete(file);
            return ok;
        }

        /// <summary>Defines and writes everything into the new file nc.</summary>
        bool Write(int nc)
        {
            int dim, vInterval, vDelay, vLength, vValues;
            // A dimension of length 0 would be the unlimited one, which classic files allow once.
            if (nc_def_dim(nc, "point_number", new IntPtr(ordinate_values.Count), out dim) != 0
                || nc_def_var(nc, "actual_sampling_interval", NC_FLOAT, 0, null, out vInterval) != 0
                || nc_def_var(nc, "actual_delay_time", NC_FLOAT, 0, null, out vDelay) != 0
                || nc_def_var(nc, "actual_run_time_length", NC_FLOAT, 0, null, out vLength) != 0
                || nc_def_var(nc, "ordinate_values", NC_FLOAT, 1, new[] { dim }, out vValues) != 0) return false;

            // Every attribute must be written in define mode, before nc_enddef, and the variable
            // values only after it. The && chain stops at the first failure. uniform_sampling_flag
            // is attached to ordinate_values rather than to the globals, and an empty signal skips
            // the value write.
            return PutText(nc, NC_GLOBAL, "dataset_completeness", "C1")
                && PutText(nc, NC_GLOBAL, "aia_template_revision", "1.0")
                && PutText(nc, NC_GLOBAL, "languages", "English")
                && PutText(nc, NC_GLOBAL, "experiment_title", experiment_title)
                && PutText(nc, NC_GLOBAL, "separation_experiment_type", separation_experiment_type)
                && PutText(nc, NC_GLOBAL, "detector_name", detector_name)
                && PutText(nc, NC_GLOBAL, "detector_unit", detector_unit)
                && PutText(nc, NC_GLOBAL, "detection_method_name", detection_method_name)
                && PutText(nc, NC_GLOBAL, "detection_method_comments", detection_method_comments)
                && PutText(nc, NC_GLOBAL, "injection_date_time_stamp", injection_date_time_stamp)
                && PutText(nc, NC_GLOBAL, "retention_unit", retention_unit)
                && PutText(nc, NC_GLOBAL, "operator_name", operator_name)
                && PutFloat(nc, "sample_injection_volume", sample_injection_volume)
                && PutFloat(nc, "sample_amount", sample_amount)
                && PutText(nc, vValues, "uniform_sampling_flag", "Y")
                && nc_enddef(nc) == 0
                && nc_put_var_float(nc, vInterval, new[] { actual_sampling_interval }) == 0
                && nc_put_var_float(nc, vDelay, new[] { actual_delay_time }) == 0
                && nc_put_var_float(nc, vLength, new[] { actual_run_time_length }) == 0
                && (ordinate_values.Count == 0 || nc_put_var_float(nc, vValues, ordinate_values.ToArray()) == 0);
        }

        /// <summary>
        /// Returns def unless a global attribute of char type exists; for example, stored bytes
        /// "ABC\0\0" come back as "ABC", and a zero-length attribute gives "".
        /// </summary>
        static string GetText(int nc, string name, string def)
        {
            int type;
            IntPtr len;
            // len counts bytes, not characters.
            if (nc_inq_att(nc, NC_GLOBAL, name, out type, out len) != 0 || type != NC_CHAR) return def;
            byte[] b = new byte[(long)len];
            if (b.Length != 0 && nc_get_att_text(nc, NC_GLOBAL, name, b) != 0) return def;
            return Encoding.UTF8.GetString(b).TrimEnd('\0');
        }

        static float GetFloat(int nc, string name, float def)
        {
            int type;
            IntPtr len;
            float[] v = new float[1];
            // Char attributes are rejected, and any numeric attribute with exactly one value is
            // read through the library's conversion to float; one with two values falls back to
            // def.
            if (nc_inq_att(nc, NC_GLOBAL, name, out type, out len) != 0 || type == NC_CHAR || (long)len != 1
                || nc_get_att_float(nc, NC_GLOBAL, name, v) != 0) return def;
            return v[0];
        }

        static float GetScalar(int nc, string name, float def)
        {
            int varid, ndims;
            float[] v = new float[1];
            // Only a variable with zero dimensions counts as a scalar, so a one-dimensional
            // variable of the same name returns def.
            if (nc_inq_varid(nc, name, out varid) != 0 || nc_inq_varndims(nc, varid, out ndims) != 0 || ndims != 0
                || nc_get_var_float(nc, varid, v) != 0) return def;
            return v[0];
        }

        static bool PutText(int nc, int varid, string name, string value)
        {
            // The length is in UTF-8 bytes, so "µ" takes 2. A null value writes an empty
            // attribute, and no terminating NUL is added.
            byte[] b = Encoding.UTF8.GetBytes(value ?? "");
            return nc_put_att_text(nc, varid, name, new IntPtr(b.Length), b) == 0;
        }

        static bool PutFloat(int nc, string name, float value)
        {
            // The value is written as a global attribute holding one NC_FLOAT value.
            return nc_put_att_float(nc, NC_GLOBAL, name, NC_FLOAT, new IntPtr(1), new[] { value }) == 0;
        }

        /// <summary>
        /// The path as the C library takes it: callers join folders with backslashes, which only
        /// the managed file calls map on a system whose separator is '/'.
        /// </summary>
        static string Native(string file)
        {
            // Every backslash is replaced, so "data\run.cdf" becomes "data/run.cdf" on such a
            // system; where the separator is a backslash, the path passes unchanged.
            return Path.DirectorySeparatorChar == '\\' ? file : file.Replace('\\', Path.DirectorySeparatorChar);
        }

        #region netCDF C library
        /// <summary>
        /// The loader must find the shared library under this exact file name.
        /// </summary>
        const string Lib = "libnetcdf.so.19";
        /// <summary>
        /// These are the values of the netCDF C header constants; NC_GLOBAL, used as a variable id,
        /// addresses the global attributes.
        /// </summary>
        const int NC_NOWRITE = 0, NC_CLOBBER = 0, NC_GLOBAL = -1, NC_CHAR = 2, NC_FLOAT = 5;

        /// <summary>
        /// Every import returns 0 on success and a nonzero error code otherwise, which is why each
        /// call is compared with 0.
        /// </summary>
        [DllImport(Lib)] static extern int nc_open(string path, int mode, out int ncid);
        [DllImport(Lib)] static extern int nc_create(string path, int mode, out int ncid);
        [DllImport(Lib)] static extern int nc_close(int ncid);
        [DllImport(Lib)] static extern int nc_enddef(int ncid);
        [DllImport(Lib)] static extern int nc_def_dim(int ncid, string name, IntPtr len, out int dimid);
        [DllImport(Lib)] static extern int nc_def_var(int ncid, string name, int xtype, int ndims, int[] dimids, out int varid);
        [DllImport(Lib)] static extern int nc_inq_varid(int ncid, string name, out int varid);
        [DllImport(Lib)] static extern int nc_inq_varndims(int ncid, int varid, out int ndims);
        [DllImport(Lib)] static extern int nc_inq_vardimid(int ncid, int varid, out int dimid);
        /// <summary>
        /// size_t lengths are marshalled as IntPtr, which has the platform's pointer width.
        /// </summary>
        [DllImport(Lib)] static extern int nc_inq_dimlen(int ncid, int dimid, out IntPtr len);
        [DllImport(Lib)] static extern int nc_inq_att(int ncid, int varid, string name, out int xtype, out IntPtr len);
        [DllImport(Lib)] static extern int nc_put_att_text(int ncid, int varid, string name, IntPtr len, byte[] op);
        [DllImport(Lib)] static extern int nc_get_att_text(int ncid, int varid, string name, byte[] ip);
        [DllImport(Lib)] static extern int nc_put_att_float(int ncid, int varid, string name, int xtype, IntPtr len, float[] op);
        [DllImport(Lib)] static extern int nc_get_att_float(int ncid, int varid, string name, float[] ip);
        [DllImport(Lib)] static extern int nc_put_var_float(int ncid, int varid, float[] op);
        [DllImport(Lib)] static extern int nc_get_var_float(int ncid, int varid, float[] ip);
        #endregion
    }
}
