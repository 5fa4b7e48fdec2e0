/*
 * Shows detector signals in a WaveScanBox, with toolbar boxes for the x and y ranges and a
 * sensitivity value. Pressing Enter or double-clicking a range box applies all four ranges at once
 * as a new entry on the display chain. Editing the sensitivity recomputes every signal's absorbs
 * on a background worker, which reads the shared Sensor property, and repaints when it finishes.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using U2000;

namespace Common
{
    public partial class DisW20UC : UserControl
    {
        BackgroundWorker bgw = new BackgroundWorker( );
        public DisW20UC()
        {
            InitializeComponent();
            lbWaveFrom.Text = Txts.Display.WaveFrom; lbWaveTo.Text = Txts.Display.WaveTo;
            lbSignalFrom.Text = Txts.Display.SignalFrom; lbSignalTo.Text = Txts.Display.SignalTo;
            lbSensor.Text = Txts.Display.Sensor;
            // The boxes start from the display chain's current range.
            var dl = picbox.dis.disChain.Current;
            tbxF.Text = dl.xFrom.ToString(); tbxT.Text = dl.xTo.ToString();
            tbyF.Text = dl.yFrom.ToString(); tbyT.Text = dl.yTo.ToString();
            Sensor = 20; tbSensor.Text = Sensor.ToString();
            bgw.DoWork += bgw_DoWork;
            bgw.RunWorkerCompleted += bgw_RunWorkerCompleted;
        }

        public void SetSignal( Data.W20 w20, string unit )
        {
            // A given signal's own unit wins over the parameter; with no signal and an empty unit
            // the label shows "[mAu]".
            if( w20 != null ) unit = w20.detector_unit;
            if( string.IsNullOrEmpty( unit) ) unit = "mAu";
            picbox.dis.unitY = "[" + unit + "]";
            lbSignalFrom.Text = Txts.Display.From + "[" + unit + "]";
            lbSignalTo.Text = Txts.Display.To + "[" + unit + "]";
        }
        public void AppendW20( params Data.W20[] w20s )
        {
            this.picbox.dis.AppendW20( w20s );
        }
        public void DeleteW20( Data.W20 w20 )
        {
            this.picbox.dis.DeleteW20( w20 );
        }
        public Data.W20[] AllW20s {
            get {
                Data.W20[] w20s = new Data.W20[picbox.dis.Count];
                for( int i = 0; i < w20s.Length; i++ ) w20s[i] = picbox.dis.RetItem( i ) as Data.W20;
                return w20s;
            }
        }
        
        #region 
        void tbx_KeyDown( object sender, KeyEventArgs e )
        {
            if( e.KeyCode == Keys.Return ) tb_DoubleClick( null, null );
        }
        /// <summary>
        /// All four boxes must parse, or a message is shown and the chart keeps its range; the new
        /// range is appended to the chain rather than edited in place.
        /// </summary>
        void tb_DoubleClick( object sender, EventArgs e )
        {
            Display.DisLg dl = new Display.DisLg( true );
            try {
                dl.xFrom = float.Parse( tbxF.Text.Trim() );
                dl.xTo = float.Parse( tbxT.Text.Trim() );
                dl.yFrom = float.Parse( tbyF.Text.Trim() );
                dl.yTo = float.Parse( tbyT.Text.Trim() );
                picbox.dis.disChain.Append( dl );
                picbox.Invalidate();
            }
            catch ( Exception ex ) {
                gbl.MsgE( Txts.ReportEdit.DisLogic, ex.Message );
            }
        }
        public int Sensor { get; private set; }
        void tbSensor_TextChanged( object sender, EventArgs e )
        {
            int value = 10;
            // Non-numeric text is ignored and Sensor keeps its value; numbers below 2 are raised
            // to 2, so "0" gives 2.
            if( !int.TryParse( tbSensor.Text.Trim(), out value ) ) return;
            Sensor = Math.Max( 2, value );
            // While a run is busy no new one starts; the loop reads Sensor per signal, so only
            // signals not yet processed see the change, and one more run follows the busy one.
            if( bgw.IsBusy ) { rerun = true; return; }
            bgw.RunWorkerAsync( AllW20s );
        }
        bool rerun;

        /// <summary>
        /// Works on the signals as they were when the run started, so signals appended or deleted
        /// meanwhile don't move the loop.
        /// </summary>
        void bgw_DoWork( object sender, DoWorkEventArgs e )
        {
            Data.W20[] w20s = (Data.W20[])e.Argument;
            for( int i = 0; i < w20s.Length; i++ ) {
                Data.W20 w20 = w20s[i];
                w20.CreateAbsorbs( Sensor );
            }
        }
        /// <summary>
        /// Raised on the thread that started the worker, so the repaint runs there.
        /// </summary>
        void bgw_RunWorkerCompleted( object sender, RunWorkerCompletedEventArgs e )
        {
            picbox.Invalidate( );
            if( e.Error != null ) gbl.MsgE( Txts.Display.Sensor, e.Error.Message );
            if( rerun ) { rerun = false; bgw.RunWorkerAsync( AllW20s ); }
        }
        #endregion
    }
}
