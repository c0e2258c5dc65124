/*
 * Converts the sample rate of PCM WAVE files in a Windows Forms window, either one file or every
 * .wav in a folder, using a windowed-sinc polyphase filter. A start click runs a 100 ms timer
 * whose tick advances a small state machine held in statecounter. That machine picks the input and
 * output paths and starts main on a worker thread for one file at a time, waiting while mainexe is
 * true. main checks the header, builds the kernel in one array, and streams blocks of samples
 * through it into an output buffer or a temp file of doubles. It then writes a new header and the
 * scaled, clamped samples, reporting back only through Invoke on txtout and valout.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Threading;

namespace sampchg
{
	/// <summary>
	/// All conversion state lives in this form's fields, shared between the UI thread and the
	/// single worker thread that runs main; mainexe is the busy flag the timer polls between them.
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Highest input sample rate main accepts; larger rates are rejected before any sample
		/// buffer is allocated.
		/// </summary>
		const int samplemax = 10000000;
		/// <summary>
		/// Kernel array size in a 64-bit process; callnum is cut until callnum*upfactor taps fit in
		/// it.
		/// </summary>
		const int maxfilterlength64 = 100000000;

		/// <summary>
		/// Kernel array size for a 32-bit process that measured more than 230 MB at load; below
		/// that main uses memallocate*41800.
		/// </summary>
		const int maxfilterlength32 = 10000000;
		/// <summary>
		/// Frames per channel in one input block. insamples keeps two such blocks per channel,
		/// history then new, and the kernel may span at most one block.
		/// </summary>
		const int readbuffer = 24576;

		/// <summary>
		/// Output buffer length in doubles on a 64-bit process without a temp file; the whole
		/// converted file must fit in it.
		/// </summary>
		const int tempbuffer64 = 268435446;

		/// <summary>
		/// Set by the timer just before a worker starts and cleared by main on each of its return
		/// statements; the timer waits on it before starting the next file.
		/// </summary>
		public bool mainexe;
		/// <summary>
		/// Top-level .wav paths found when the input is a folder; filecounter2 indexes the next one
		/// to convert.
		/// </summary>
		public string[] infilename;
		/// <summary>
		/// State of the Timer1_Tick machine: 10 resolves paths, 20 and 30 walk a folder, 1000 and
		/// 1010 convert a single file.
		/// </summary>
		public int statecounter;
		/// <summary>
		/// Megabytes Form1_Load found allocatable; on a 32-bit process main sizes the kernel and
		/// output buffer from it.
		/// </summary>
		public int memallocate;
		public int realmamalloc;

		/// <summary>
		/// Worker running main; the pause and stop buttons suspend, resume and abort it directly.
		/// </summary>
		public Thread mainth;
		public string infile;
		public string outfile;
		public int filecounter;
		public int filecounter2;
		/// <summary>
		/// Intermediate file of raw doubles, chosen in tick state 10 from TextBox9.
		/// </summary>
		public string tempfilename;

		/// <summary>
		/// Streams are fields rather than locals so releaseworker can close whatever main left open
		/// after an abort.
		/// </summary>
		public FileStream tempfs;
		public FileStream tempfs2;
		public FileStream fs;
		public FileStream fs3;

		private System.ComponentModel.IContainer components;
		internal System.Windows.Forms.Label Label9;
		internal System.Windows.Forms.Label Label5;
		internal System.Windows.Forms.GroupBox GroupBox6;
		internal System.Windows.Forms.Label Label6;
		internal System.Windows.Forms.TextBox TextBox7;
		internal System.Windows.Forms.RadioButton RadioButton14;
		internal System.Windows.Forms.RadioButton RadioButton13;
		internal System.Windows.Forms.Label Label7;
		internal System.Windows.Forms.GroupBox GroupBox3;
		internal System.Windows.Forms.RadioButton RadioButton9;
		internal System.Windows.Forms.RadioButton RadioButton8;
		internal System.Windows.Forms.RadioButton RadioButton7;
		internal System.Windows.Forms.RadioButton RadioButton6;
		internal System.Windows.Forms.RadioButton RadioButton5;
		internal System.Windows.Forms.Button Button1;
		internal System.Windows.Forms.Button Button3;
		internal System.Windows.Forms.GroupBox GroupBox7;
		internal System.Windows.Forms.TextBox TextBox8;
		internal System.Windows.Forms.RadioButton RadioButton16;
		internal System.Windows.Forms.RadioButton RadioButton15;
		internal System.Windows.Forms.Button Button2;
		internal System.Windows.Forms.TextBox TextBox6;
		internal System.Windows.Forms.Timer Timer1;
		internal System.Windows.Forms.GroupBox GroupBox4;
		internal System.Windows.Forms.TextBox TextBox3;
		internal System.Windows.Forms.Label Label3;
		internal System.Windows.Forms.GroupBox GroupBox1;
		internal System.Windows.Forms.RadioButton RadioButton12;
		internal System.Windows.Forms.RadioButton RadioButton4;
		internal System.Windows.Forms.RadioButton RadioButton3;
		internal System.Windows.Forms.RadioButton RadioButton2;
		internal System.Windows.Forms.RadioButton RadioButton1;
		internal System.Windows.Forms.Label Label1;
		internal System.Windows.Forms.Label Label4;
		internal System.Windows.Forms.TextBox TextBox5;
		internal System.Windows.Forms.Label Label2;
		internal System.Windows.Forms.GroupBox GroupBox2;
		internal System.Windows.Forms.Label Label8;
		internal System.Windows.Forms.TextBox TextBox4;
		private System.Windows.Forms.TextBox TextBox2;
		private System.Windows.Forms.TextBox TextBox1;
		private System.Windows.Forms.TextBox TextBox9;
		private System.Windows.Forms.GroupBox groupBox5;
		private System.Windows.Forms.RadioButton radioButton11;
		private System.Windows.Forms.RadioButton radioButton10;
		private System.Windows.Forms.ProgressBar progressBar1;

		public Form1()
		{
			InitializeComponent();
		}
		/// <summary>
		/// Converts infile to outfile on the worker thread, reading every setting straight from the
		/// form's controls. Each rejection logs a message through txtout and returns before the
		/// output file is created.
		/// </summary>
		void main()
		{
			mainexe = true;

			int a = 0;// counter
			int b = 0;//counter2
			long phase64 = 0L;//64bit版の位相
			int phase32 = 0;//32bit版の位相
			int inpos = 0;//入力バッファ位置
			int outpos = 0;//出力バッファ位置
			int tempoutputs = 0;//中間ファイルへの出力数
			int inread = 0;//読み込んだサンプル数
			int m_length = 0;
			long filterpos64 = 0L;
			long rightpos64 = 0L;
			long step64 = 0L;
			int filterpos32 = 0;
			int rightpos32 = 0;
			int step32 = 0;

			double mt = System.Environment.TickCount;//測定時間は　(mt2- mt)/1000 で1000msecならmt が　1000大きくなる

			bool lastblock = false;
			double tempmax = 0d;
			int callnum = 0;

			// The kernel array size depends on process bitness and, on 32-bit, on the memory
			// measured at load.
			if (System.IntPtr.Size == 8)
			{
				m_length = maxfilterlength64;
			}
			else if (memallocate > 230)
			{
				m_length = maxfilterlength32;
			}
			else
			{
				m_length = memallocate * 41800;
			}

			FileInfo fi = new FileInfo(infile);

			if (fi.Length <= 100L)
			{
				Delegate_text4 fp = new Delegate_text4(txtout);
				this.Invoke(fp, new object[] { infile + "が小さすぎ(100byte以下)" + System.Environment.NewLine });
				mainexe = false;
				return;
			}

			// Every number read from the form below must parse; the rate is written into the
			// header as an unsigned integer.
			uint outrate = 0;
			double setting = 0;
			// The non-short-circuit | makes every TryParse run; setting is overwritten by each
			// double parse and serves only as a check. TextBox7 is checked only for a manual
			// cutoff, and TextBox8 only for a manual gain.
			if (!uint.TryParse(TextBox3.Text, out outrate) | !double.TryParse(TextBox6.Text, out setting) | !int.TryParse(TextBox5.Text, out callnum) | (!RadioButton13.Checked & !double.TryParse(TextBox7.Text, out setting)) | (!RadioButton15.Checked & !double.TryParse(TextBox8.Text, out setting)))
			{
				Delegate_text4 fp = new Delegate_text4(txtout);
				this.Invoke(fp, new object[] { infile + "の変換設定の数値がおかしい" + System.Environment.NewLine });
				mainexe = false;
				return;
			}

			this.fs = new FileStream(infile, FileMode.Open, FileAccess.Read);
			byte[] hWave = new byte[16];
			// Only the three ids are compared; bytes 4..7, the RIFF size, are read but not
			// checked.
			fs.Read(hWave, 0, hWave.Length);
			if (!(hWave[0] == (byte)82) | !(hWave[1] == (byte)73) | !(hWave[2] == (byte)70) | !(hWave[3] == (byte)70) | !(hWave[8] == (byte)87) | !(hWave[9] == (byte)65) | !(hWave[10] == (byte)86) | !(hWave[11] == (byte)69) | !(hWave[12] == (byte)102) | !(hWave[13] == (byte)109) | !(hWave[14] == (byte)116) | !(hWave[15] == (byte)32))
			{//RIFF,WAVE,fmt 
				fs.Close();
				Delegate_text4 fp = new Delegate_text4(txtout);
				this.Invoke(fp, new object[] { infile + "のwaveヘッダーがおかしい" + System.Environment.NewLine });
				mainexe = false;
				return;
			}

			byte[] hWavefmt = new byte[20];
			// These 20 bytes are the fmt chunk size followed by its first 16 bytes. The format tag
			// sits at 4, the channel count at 6, the sample rate at 8 and bits per sample at 18.
			fs.Read(hWavefmt, 0, hWavefmt.Length);
			int inrate = System.BitConverter.ToInt32(hWavefmt, 8);
			int format = System.BitConverter.ToUInt16(hWavefmt, 18);
			int fmtChunkSize = System.BitConverter.ToInt32(hWavefmt, 0);

			// This check must come before the allocation below: a fmt size under 16 would make
			// hWavedata shorter than 8 bytes, and the index Length-8 in the chunk search would go
			// negative.
			if (fmtChunkSize < 16)
			{
				fs.Close();
				Delegate_text4 fp = new Delegate_text4(txtout);
				this.Invoke(fp, new object[] { infile + "wave音ヘッダーが小さすぎておかしい　最低でも16byte必要 " + System.Convert.ToString(fmtChunkSize) + "byte" + System.Environment.NewLine });
				mainexe = false;
				return;
			}
			// Reads the rest of fmt plus the next chunk's 8-byte id and size. Any chunk that is not
			// data is skipped with its pad byte, so the stream then sits on the first sample byte,
			// and samples are read up to dataend only.
			byte[] hWavedata = new byte[fmtChunkSize - 16 + 4 + 4];
			fs.Read(hWavedata, 0, hWavedata.Length);
			while (!(hWavedata[hWavedata.Length - 8] == (byte)100 & hWavedata[hWavedata.Length - 7] == (byte)97 & hWavedata[hWavedata.Length - 6] == (byte)116 & hWavedata[hWavedata.Length - 5] == (byte)97) & fs.Position < fs.Length)
			{
				// Skips the chunk body, rounding an odd size up to even, so a 5-byte chunk is
				// skipped as 6; the read then loads the next chunk's id and size into the last 8
				// bytes.
				fs.Seek((System.BitConverter.ToUInt32(hWavedata, hWavedata.Length - 4) + 1L) / 2 * 2, SeekOrigin.Current);
				fs.Read(hWavedata, hWavedata.Length - 8, 8);
			}
			long dataend = fs.Position + System.BitConverter.ToUInt32(hWavedata, hWavedata.Length - 4);

			// Bytes 4 and 5 form the little-endian format tag; only the value 1 passes.
			if (!(hWavefmt[5] == 0) | !(hWavefmt[4] == 1))
			{//LinearPCM以外
				fs.Close();
				Delegate_text4 fp = new Delegate_text4(txtout);
				this.Invoke(fp, new object[] { infile + "が非圧縮WindowsPCMフォーマットじゃない" + System.Environment.NewLine });
				mainexe = false;
				return;
			}
			// Channel count is bytes 6 and 7; the high byte must be 0 and the low byte at most 2.
			if (hWavefmt[6] >= 3 | hWavefmt[7] > 0)
			{
				fs.Close();
				Delegate_text4 fp = new Delegate_text4(txtout);
				this.Invoke(fp, new object[] { infile + " チャンネル数は2(ステレオ)以下対応です" + System.Environment.NewLine });
				mainexe = false;
				return;
			}
			if (inrate > samplemax)
			{
				fs.Close();
				Delegate_text4 fp = new Delegate_text4(txtout);
				this.Invoke(fp, new object[] { infile + "のサンプリング周波数高すぎ" + System.Convert.ToString(inrate) + " 最大" + System.Convert.ToString(samplemax) + " まで" + System.Environment.NewLine });
				mainexe = false;
				return;
			}
			if (fmtChunkSize > 10000)
			{
				fs.Close();
				Delegate_text4 fp = new Delegate_text4(txtout);
				this.Invoke(fp, new object[] { infile + "wave音ヘッダーが大きすぎる　ナニこれ？ " + System.Convert.ToString(fmtChunkSize) + "byte" + System.Environment.NewLine });
				mainexe = false;
				return;
			}
			// format holds bits per sample; only these four widths have decode and encode paths
			// below.
			if (!(format == 8 | format == 16 | format == 24 | format == 32))
			{
				fs.Close();
				Delegate_text4 fp = new Delegate_text4(txtout);
				this.Invoke(fp, new object[] { infile + "8,16,24,32bitwave音のいづれかに一致してない" + System.Environment.NewLine });
				mainexe = false;
				return;
			}

			// The temp file is created here, truncating any existing file of that name.
			if (radioButton10.Checked)
			{
				tempfs = new FileStream(this.tempfilename, FileMode.Create, FileAccess.Write, FileShare.Write);
			}

			// upfactor is the output rate divided by the pitch factor, truncated to an integer, so
			// with pitch 1.0 it is the output rate. The header later records TextBox3's rate
			// unchanged, so pitch 2.0 at 48000 yields 24000 samples per input second and plays
			// back twice as fast.
			int upfactor = (int)(System.Convert.ToDouble(TextBox3.Text) / System.Convert.ToDouble(TextBox6.Text));
			int downfactor = inrate;
			int divisor = 2;
			//約分
			while (divisor <= 99)
			{
				// Divides out each divisor from 2 to 99 as often as it fits both. Example
				// 48000/44100: 2 twice gives 12000/11025, 3 gives 4000/3675, and 5 twice gives
				// 160/147. A common prime factor above 99 is not removed.
				while (upfactor % divisor == 0 & downfactor % divisor == 0)
				{
					upfactor = upfactor / divisor;
					downfactor = downfactor / divisor;
				}
				// Once both values are below the divisor, no larger divisor can divide either of
				// them.
				if (downfactor < divisor & upfactor < divisor)
					break;
				divisor = divisor + 1;
			}

			// Estimated output count over all channels, used only for the progress bar: remaining
			// bytes / bytes per sample * upfactor/downfactor.
			uint outestimate = (uint)((((double)fi.Length) - fs.Position) / (format >> 3) * upfactor / downfactor);

			int filterlength = 0;
			double cutoff = 0;
			int outformat = 0;
			// outformat is the output bit depth: the input's own depth when RadioButton12 is
			// checked, otherwise the selected width.
			if (RadioButton12.Checked)
			{
				outformat = format;
			}
			else if (RadioButton1.Checked)
			{
				outformat = 8;
			}
			else if (RadioButton2.Checked)
			{
				outformat = 16;
			}
			else if (RadioButton3.Checked)
			{
				outformat = 24;
			}
			else if (RadioButton4.Checked)
			{
				outformat = 32;
			}

			// dnbf holds the whole kernel; polyphase branch p uses the entries p, p+upfactor,
			// p+2*upfactor and so on.
			double[] dnbf = new double[m_length + 1];
			int center = 0;
			double tempa = 0;
			double filtermax = 0;

			// filtermax is the larger of upfactor and downfactor, so cutoff = 1.0 puts the cutoff at the Nyquist of
			// the lower rate. When downsampling, taps are scaled by downfactor/upfactor so the kernel spans as
			// many cycles of that cutoff. Example 147/160 with 256 gives 278.
			if (upfactor > downfactor)
			{
				filtermax = upfactor;
				callnum = System.Convert.ToInt32(TextBox5.Text);
			}
			else
			{
				filtermax = downfactor;
				callnum = System.Convert.ToInt32(TextBox5.Text) * downfactor / upfactor;
			}
			// Taps read insamples[inpos + callnum] with inpos below readbuffer. callnum may not
			// exceed readbuffer, or the window runs past the two blocks kept per channel.
			if (callnum >= readbuffer)
			{
				callnum = readbuffer;
			}
			// The polyphase loops read dnbf up to phase + callnum*upfactor, which is at most
			// (callnum+1)*upfactor - 1. callnum is therefore cut until that index fits inside the
			// m_length+1 kernel array.
			if (m_length < (callnum + 1) * upfactor)
			{
				// Example on a 32-bit process with m_length 10000000 and upfactor 48000: callnum
				// becomes 10000000/48000-1 = 207, and 208*48000 = 9984000 fits.
				callnum = m_length / upfactor - 1;
			}
			// filterlength counts taps at the upsampled rate, so each output sums callnum+1 input
			// samples. Example 160/147 with callnum 256: 40960 taps, centre 20480.
			filterlength = callnum * upfactor;
			center = filterlength / 2;

			if (RadioButton13.Checked)
			{
				// Automatic cutoff subtracts a per-window constant times
				// downfactor/upfactor/callnum from 1, so longer filters cut closer to 1.0. Example
				// 16-bit auto at 160/147 with callnum 256: 1 - 5*147/160/256 = 0.982. With
				// RadioButton5, the automatic window, the output bit depth picks the branch.
				if (RadioButton6.Checked | (RadioButton5.Checked & outformat == 8))
				{
					cutoff = 1 - 3.5 * downfactor / upfactor / callnum;
				}
				else if (RadioButton7.Checked | (RadioButton5.Checked & outformat == 16))
				{
					cutoff = 1 - 5.0 * downfactor / upfactor / callnum;
				}
				else if (RadioButton8.Checked | (RadioButton5.Checked & outformat == 24))
				{
					cutoff = 1 - 7.0 * downfactor / upfactor / callnum;
				}
				else if (RadioButton9.Checked | (RadioButton5.Checked & outformat == 32))
				{
					cutoff = 1 - 9.5 * downfactor / upfactor / callnum;
				}
			}
			else
			{
				cutoff = System.Convert.ToDouble(TextBox7.Text);
			}

			// The centre tap is the limit of sin(pi*a*cutoff/filtermax)/(pi*a) at a = 0. Every tap
			// is scaled by upfactor, so each subset of taps spaced upfactor apart sums to about 1 and DC
			// passes at unit gain.
			dnbf[center] = cutoff / filtermax * upfactor;

			// Fills the ideal low-pass response symmetrically around center. With cutoff 1 and
			// filtermax 160, tap 160 away is sin(pi)/(160*pi)*upfactor = 0, the first zero
			// crossing; zeros fall every filtermax/cutoff taps.
			for (a = 1; a <= filterlength / 2; a++)
			{
				tempa = Math.PI * a;
				dnbf[center + a] = Math.Sin(tempa * cutoff / filtermax) / tempa * upfactor;
				dnbf[center - a] = dnbf[center + a];
			}
			// In auto mode the window follows the output depth: 8-bit takes Hanning, while 16, 24
			// and 32-bit take the 4, 7 and 11-term windows below.
			if (RadioButton6.Checked | (RadioButton5.Checked & outformat == 8))
			{//hanning
				// The window spans 0..filterlength and is near zero at both ends. Entries past
				// filterlength stay 0, so taps reached when the phase is near upfactor add
				// nothing.
				for (a = 0; a <= filterlength; a++)
				{
					dnbf[a] = dnbf[a] * (0.5 - 0.5 * Math.Cos(2 * Math.PI * a / filterlength));
				}
			}
			else if (RadioButton7.Checked | (RadioButton5.Checked & outformat == 16))
			{//4term
				for (a = 0; a <= filterlength; a++)
				{
					dnbf[a] = dnbf[a] * (0.363581926770761 - 0.489177437145017 * Math.Cos(2 * Math.PI * a / filterlength) + 0.136599513978692 * Math.Cos(4 * Math.PI * a / filterlength) - 0.01064112210553 * Math.Cos(6 * Math.PI * a / filterlength));
				}
			}
			else if (RadioButton8.Checked | (RadioButton5.Checked & outformat == 24))
			{//7term
				for (a = 0; a <= filterlength; a++)
				{
					dnbf[a] = dnbf[a] * (0.271220360585039 - 0.433444612327442 * Math.Cos(2 * 3.14159265358979 * a / filterlength) + 0.21800412289293 * Math.Cos(4 * 3.14159265358979 * a / filterlength) - 0.0657853432956061 * Math.Cos(6 * 3.14159265358979 * a / filterlength) + 0.0107618673053418 * Math.Cos(8 * 3.14159265358979 * a / filterlength) - 0.000770012710580827 * Math.Cos(10 * 3.14159265358979 * a / filterlength) + 0.0000136808830599292 * Math.Cos(12 * 3.14159265358979 * a / filterlength));
				}
			}
			else if (RadioButton9.Checked | (RadioButton5.Checked & outformat == 32))
			{//11term
				for (a = 0; a <= filterlength; a++)
				{
					dnbf[a] = dnbf[a] * (0.215152750667981 - 0.373134835778525 * Math.Cos(2 * 3.14159265358979 * a / filterlength) + 0.242424335844666 * Math.Cos(4 * 3.14159265358979 * a / filterlength) - 0.116690759268921 * Math.Cos(6 * 3.14159265358979 * a / filterlength) + 0.0407742210587873 * Math.Cos(8 * 3.14159265358979 * a / filterlength) - 0.0100090450085292 * Math.Cos(10 * 3.14159265358979 * a / filterlength) + 0.00163980691736203 * Math.Cos(12 * 3.14159265358979 * a / filterlength) - 0.000165166082099714 * Math.Cos(14 * 3.14159265358979 * a / filterlength) + 0.00000888466316854148 * Math.Cos(16 * 3.14159265358979 * a / filterlength) - 0.000000193861711602905 * Math.Cos(18 * 3.14159265358979 * a / filterlength) + 0.000000000848248559933047 * Math.Cos(20 * 3.14159265358979 * a / filterlength));
				}
			}

			// One read covers readbuffer frames. Example stereo 16-bit: 24576*2*2 = 98304 bytes.
			Byte[] inbytes = new Byte[readbuffer * hWavefmt[6] * format / 8];
			int i_read_a = 0;
			// The left channel keeps history at 0..24575 and the new block at 24576..49151; stereo
			// mirrors this for the right channel at 49152..73727 and 73728..98303. Taps reach at
			// most readbuffer-1+callnum <= 49151 into a channel, so the regions never overlap.
			double[] insamples = new double[49154 * hWavefmt[6] + 1];

			// With the temp file the buffer only holds one block, about readbuffer*upfactor/downfactor outputs per
			// channel, sized at three times that. Example 160/147: 73728*160/147 = 80248 doubles.
			// Without the temp file the whole output must fit.
			if (radioButton10.Checked)
			{
				b = 73728 * upfactor / downfactor;
			}
			else if (System.IntPtr.Size == 8)
			{//64bit
				b = tempbuffer64;
			}
			else
			{
				// On 32-bit the buffer size is derived from memallocate, the same quantity
				// Form1_Load reports.
				b = memallocate * 41800 - 416666;
			}
			// Without the temp file every output stays in the buffer: the estimate plus the two
			// flush blocks, two samples per channel more for rounding, must fit in it.
			if (!radioButton10.Checked & outestimate + (2.0 * readbuffer * upfactor / downfactor + 2) * hWavefmt[6] > b)
			{
				fs.Close();
				Delegate_text4 fp = new Delegate_text4(txtout);
				this.Invoke(fp, new object[] { infile + "が長すぎて中間ファイルを作らないと変換できない" + System.Environment.NewLine });
				mainexe = false;
				return;
			}

			double[] outsamples = new double[b];//変換後バッファー
			Byte[] temps2 = new Byte[8];
			double tempc = 0;
			double tempd = 0;
			int percent = 0;

			while (true)
			{
				// Reads at most one block and never past dataend, so the last read may be short or
				// empty.
				i_read_a = fs.Read(inbytes, 0, (int)Math.Min(inbytes.Length, dataend - fs.Position));

				if (i_read_a > 0)
				{
					// Samples are normalised to about -1..1 and stored in the new block; a stereo
					// right channel goes to its own new block at 73728, which is 3*readbuffer.
					switch (hWavefmt[6])//チャンネル数
					{
						case 1:
							switch (format)
							{
								case 8:
									for (a = 0; a < i_read_a; a++)
									{
										// 8-bit PCM is unsigned with 128 as zero: byte 0 gives
										// -1.0 and 255 gives 0.9921875.
										insamples[readbuffer + a] = (inbytes[a] - 128) / 128.0;
									}
									// inread counts frames per channel and later fixes how many
									// output samples are written.
									inread += i_read_a;
									break;

								case 16:
									for (a = 0; a < i_read_a >> 1; a++)
									{
										insamples[readbuffer + a] = System.BitConverter.ToInt16(inbytes, a * 2) / 32768.0;
									}
									inread += (i_read_a >> 1);
									break;

								case 24:
									for (a = 0; a < i_read_a / 3; a++)
									{
										// b is reused as scratch, since outsamples already has its
										// size. The upper two bytes are read as a signed short,
										// shifted left 8, and the unsigned low byte is added.
										// Example bytes FF FF FF: -1 << 8 = -256, plus 255 gives
										// -1.
										b = System.BitConverter.ToInt16(inbytes, a * 3 + 1);
										b <<= 8;
										b += inbytes[a * 3];
										insamples[readbuffer + a] = b / 8388608.0;
									}
									inread += (i_read_a / 3);
									break;

								case 32:
									for (a = 0; a < i_read_a >> 2; a++)
									{
										insamples[readbuffer + a] = System.BitConverter.ToInt32(inbytes, a * 4) / 2147483648.0;
									}
									inread += (i_read_a >> 2);
									break;
							}
							break;
						case 2:
							switch (format)
							{
								case 8:
									for (a = 0; a < i_read_a >> 1; a++)
									{
										insamples[readbuffer + a] = (inbytes[a * 2] - 128) / 128.0;
										insamples[73728 + a] = (inbytes[a * 2 + 1] - 128) / 128.0;
									}
									inread += (i_read_a >> 1);
									break;

								case 16:
									for (a = 0; a < i_read_a >> 2; a++)
									{
										insamples[readbuffer + a] = System.BitConverter.ToInt16(inbytes, a * 4) / 32768.0;
										insamples[73728 + a] = System.BitConverter.ToInt16(inbytes, a * 4 + 2) / 32768.0;
									}
									inread += (i_read_a >> 2);
									break;

								case 24:
									for (a = 0; a < i_read_a / 6; a++)
									{
										b = System.BitConverter.ToInt16(inbytes, a * 6 + 1);
										b <<= 8;
										b += inbytes[a * 6];
										insamples[readbuffer + a] = b / 8388608.0;

										b = System.BitConverter.ToInt16(inbytes, a * 6 + 4);
										b <<= 8;
										b += inbytes[a * 6 + 3];
										insamples[73728 + a] = b / 8388608.0;
									}
									inread += (i_read_a / 6);
									break;

								case 32:
									for (a = 0; a < (i_read_a >> 3); a++)
									{
										insamples[readbuffer + a] = System.BitConverter.ToInt32(inbytes, a * 8) / 2147483648.0;
										insamples[73728 + a] = System.BitConverter.ToInt32(inbytes, a * 8 + 4) / 2147483648.0;
									}
									inread += (i_read_a >> 3);
									break;
							}
							break;
					}
				}

				// Polyphase resampling by upfactor/downfactor. The phase, phase64 or phase32, stays in
				// 0..upfactor-1, and each output uses callnum+1 taps spaced upfactor apart,
				// starting at that phase. Per output, inpos steps one and the phase moves by upfactor-downfactor.
				// A wrap at or past upfactor takes the step back. Example 160/147: the phase grows 13 per
				// output and wraps 13 times in 160 outputs, so 160 outputs consume 147 inputs.
				if (System.IntPtr.Size == 8)
				{
					// step64 is positive when upsampling and zero or negative otherwise, and its
					// sign picks the loop below.
					step64 = upfactor - downfactor;
					if (hWavefmt[6] == 1)
					{
						if (upfactor > downfactor)
						{
							// The loop consumes a full block of positions even after a short read;
							// the zeros there carry the filter tail.
							do
							{
								filterpos64 = phase64;
								tempc = 0;
								for (a = 0; a <= callnum; a++)
								{
									// One polyphase branch: inputs inpos..inpos+callnum weighted
									// by every upfactor-th tap, starting at the phase.
									tempc = tempc + (insamples[a + inpos] * dnbf[filterpos64]);
									filterpos64 = filterpos64 + upfactor;
								}
								outsamples[outpos] = tempc;
								outpos = outpos + 1;
								inpos = inpos + 1;
								phase64 = phase64 + step64;
								while (phase64 >= upfactor)
								{
									phase64 = phase64 - upfactor;
									inpos = inpos - 1;
								}
							} while (inpos < readbuffer);
						}
						else
						{
							// When downsampling, the phase falls by downfactor-upfactor per
							// output, and each wrap below zero skips one more input. Example
							// 147/160: step -13 wraps 13 times in 147 outputs, so they consume 160
							// inputs. Equal factors give step 0 and one input per output.
							do
							{
								filterpos64 = phase64;
								tempc = 0;
								for (a = 0; a <= callnum; a++)
								{
									tempc = tempc + (insamples[a + inpos] * dnbf[filterpos64]);
									filterpos64 = filterpos64 + upfactor;
								}
								outsamples[outpos] = tempc;
								outpos = outpos + 1;
								inpos = inpos + 1;
								phase64 = phase64 + step64;
								while (phase64 < 0)
								{
									phase64 = phase64 + upfactor;
									inpos = inpos + 1;
								}
							} while (inpos < readbuffer);
						}

						// Slides the new block into the history half and zeroes the new half, so a
						// short final read is followed by zeros. inpos keeps any overshoot past
						// readbuffer for the next block.
						for (b = 0; b < readbuffer; b++)
						{
							insamples[b] = insamples[b + readbuffer];
							insamples[b + readbuffer] = 0;
						}
						inpos = inpos - readbuffer;
					}
					else if (hWavefmt[6] == 2)
					{
						if (upfactor > downfactor)
						{
							do
							{
								filterpos64 = phase64;
								// The right channel reads the same offsets in its own region from
								// 49152 with identical taps, and outputs are interleaved left then
								// right.
								rightpos64 = 49152 + inpos;
								tempc = 0;
								tempd = 0;
								for (a = 0; a <= callnum; a++)
								{
									tempc = tempc + (insamples[a + inpos] * dnbf[filterpos64]);
									tempd = tempd + (insamples[rightpos64] * dnbf[filterpos64]);
									filterpos64 = filterpos64 + upfactor;
									rightpos64 = rightpos64 + 1;
								}
								outsamples[outpos] = tempc;
								outsamples[outpos + 1] = tempd;
								outpos = outpos + 2;
								inpos = inpos + 1;
								phase64 = phase64 + step64;
								while (phase64 >= upfactor)
								{
									phase64 = phase64 - upfactor;
									inpos = inpos - 1;
								}
							} while (inpos < readbuffer);
						}
						else
						{
							do
							{
								filterpos64 = phase64;
								rightpos64 = 49152 + inpos;
								tempc = 0;
								tempd = 0;
								for (a = 0; a <= callnum; a++)
								{
									tempc = tempc + (insamples[a + inpos] * dnbf[filterpos64]);
									tempd = tempd + (insamples[rightpos64] * dnbf[filterpos64]);
									filterpos64 = filterpos64 + upfactor;
									rightpos64 = rightpos64 + 1;
								}
								outsamples[outpos] = tempc;
								outsamples[outpos + 1] = tempd;
								outpos = outpos + 2;
								inpos = inpos + 1;
								phase64 = phase64 + step64;
								while (phase64 < 0)
								{
									phase64 = phase64 + upfactor;
									inpos = inpos + 1;
								}
							} while (inpos < readbuffer);
						}

						// Both channels shift; the right new block at 73728 moves to the right
						// history at 49152.
						for (b = 0; b < readbuffer; b++)
						{
							insamples[b] = insamples[b + readbuffer];
							insamples[b + 49152] = insamples[b + 73728];
							insamples[b + readbuffer] = 0;
							insamples[b + 73728] = 0;
						}
						inpos = inpos - readbuffer;
					}
				}
				else
				{
					// This branch repeats the same four loops with int phase and filter positions
					// instead of long.
					step32 = upfactor - downfactor;

					if (hWavefmt[6] == 1)
					{
						if (upfactor > downfactor)
						{
							do
							{
								filterpos32 = phase32;
								tempc = 0;
								for (a = 0; a <= callnum; a++)
								{
									tempc = tempc + (insamples[a + inpos] * dnbf[filterpos32]);
									filterpos32 = filterpos32 + upfactor;
								}
								outsamples[outpos] = tempc;
								outpos = outpos + 1;
								inpos = inpos + 1;
								phase32 = phase32 + step32;
								while (phase32 >= upfactor)
								{
									phase32 = phase32 - upfactor;
									inpos = inpos - 1;
								}
							} while (inpos < readbuffer);
						}
						else
						{
							do
							{
								filterpos32 = phase32;
								tempc = 0;
								for (a = 0; a <= callnum; a++)
								{
									tempc = tempc + (insamples[a + inpos] * dnbf[filterpos32]);
									filterpos32 = filterpos32 + upfactor;
								}
								outsamples[outpos] = tempc;
								outpos = outpos + 1;
								inpos = inpos + 1;
								phase32 = phase32 + step32;
								while (phase32 < 0)
								{
									phase32 = phase32 + upfactor;
									inpos = inpos + 1;
								}
							} while (inpos < readbuffer);
						}

						for (b = 0; b < readbuffer; b++)
						{
							insamples[b] = insamples[b + readbuffer];
							insamples[b + readbuffer] = 0;
						}
						inpos = inpos - readbuffer;
					}
					else if (hWavefmt[6] == 2)
					{
						if (upfactor > downfactor)
						{
							do
							{
								filterpos32 = phase32;
								rightpos32 = 49152 + inpos;
								tempc = 0;
								tempd = 0;
								for (a = 0; a <= callnum; a++)
								{
									tempc = tempc + (insamples[a + inpos] * dnbf[filterpos32]);
									tempd = tempd + (insamples[rightpos32] * dnbf[filterpos32]);
									filterpos32 = filterpos32 + upfactor;
									rightpos32 = rightpos32 + 1;
								}
								outsamples[outpos] = tempc;
								outsamples[outpos + 1] = tempd;
								outpos = outpos + 2;
								inpos = inpos + 1;
								phase32 = phase32 + step32;
								while (phase32 >= upfactor)
								{
									phase32 = phase32 - upfactor;
									inpos = inpos - 1;
								}
							} while (inpos < readbuffer);
						}
						else
						{
							do
							{
								filterpos32 = phase32;
								rightpos32 = 49152 + inpos;
								tempc = 0;
								tempd = 0;
								for (a = 0; a <= callnum; a++)
								{
									tempc = tempc + (insamples[a + inpos] * dnbf[filterpos32]);
									tempd = tempd + (insamples[rightpos32] * dnbf[filterpos32]);
									filterpos32 = filterpos32 + upfactor;
									rightpos32 = rightpos32 + 1;
								}
								outsamples[outpos] = tempc;
								outsamples[outpos + 1] = tempd;
								outpos = outpos + 2;
								inpos = inpos + 1;
								phase32 = phase32 + step32;
								while (phase32 < 0)
								{
									phase32 = phase32 + upfactor;
									inpos = inpos + 1;
								}
							} while (inpos < readbuffer);
						}

						for (b = 0; b < readbuffer; b++)
						{
							insamples[b] = insamples[b + readbuffer];
							insamples[b + 49152] = insamples[b + 73728];
							insamples[b + readbuffer] = 0;
							insamples[b + 73728] = 0;
						}
						inpos = inpos - readbuffer;
					}
				}

				// Each output goes to the temp file as a raw 8-byte double, and outpos restarts at
				// 0. tempoutputs keeps the running total.
				if (radioButton10.Checked)
				{
					// Each double is written in the machine's byte order, the same way it is read
					// back below.
					for (b = 0; b < outpos; b++)
					{
						temps2 = System.BitConverter.GetBytes(outsamples[b]);
						tempfs.Write(temps2, 0, 8);
						outsamples[b] = 0;
					}
					tempoutputs = tempoutputs + outpos;
					outpos = 0;
					// Clamped below because the flush passes add outputs that outestimate does not
					// count.
					percent = (int)(100d * tempoutputs / outestimate);
				}
				else
				{
					percent = (int)(100d * outpos / outestimate);
				}
				if (percent > 100)
				{
					percent = 100;
				}

				Delegate_progressbar1 pp = new Delegate_progressbar1(valout);
				// Invoke blocks the worker until the UI thread has updated the bar.
				this.Invoke(pp, new object[] { percent });
				// A short read marks the last block, and one more pass of zeros then pushes the
				// final inputs past the kernel centre. When the data is an exact multiple of the
				// block, the empty read is the short one and two zero passes follow.
				if (lastblock)
				{
					break;
				}
				if (i_read_a < inbytes.Length)
				{
					lastblock = true;
				}
			}

			if (radioButton10.Checked)
			{
				tempfs.Close();
				// From here outpos only feeds the speed figure, so it takes the total written to
				// the temp file.
				outpos = tempoutputs;
			}

			fs.Close();

			// FileMode.Create overwrites an existing output file.
			this.fs3 = new FileStream(this.outfile, FileMode.Create, FileAccess.Write, FileShare.Write);

			if (radioButton10.Checked)
			{
				this.tempfs2 = new FileStream(this.tempfilename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
			}

			byte[] temps = new byte[4];
			temps2 = new byte[8];
			double gain = 0;
			long l_read_a = 0L;
			uint lastindex = 0;
			double readval = 0;

			if (hWavefmt[6] == 1)
			{
				// The history half starts as zeros, so the first outputs are the filter's response
				// to silence. Writing starts at the first output whose centre tap meets the first
				// real input. Example 160/147 with callnum 256: (24576-128)*160/147 = 26610.
				a = (readbuffer - callnum / 2) * upfactor / downfactor;
			}
			else if (hWavefmt[6] == 2)
			{
				// Stereo outputs come in pairs, so this is twice the mono start, rounded down to
				// even so it lands on a left sample. Example 160/147 with callnum 256:
				// 48896*160/147 = 53220.
				a = (49152 - callnum) * upfactor / downfactor;
				a = a / 2 * 2;
			}
			if (hWavefmt[6] == 1)
			{
				// lastindex is the last written index: a..lastindex holds inread frames times upfactor/downfactor.
				// Example 44100 frames at 160/147 gives 48000 samples from a.
				lastindex = (uint)a + (uint)((double)inread * upfactor / downfactor) - 1u;
			}
			else if (hWavefmt[6] == 2)
			{
				// Doubled for interleaved left and right, so the last written sample is a right one.
				lastindex = (uint)a + (uint)((double)inread * upfactor / downfactor) * 2u - 1u;
			}

			if (RadioButton15.Checked)
			{//最大音量で正規化
				if (radioButton10.Checked)
				{
					// Each temp entry is 8 bytes, so sample a starts at byte a*8.
					tempfs2.Position = (long)(a * 8);
					for (b = a; b <= lastindex; b++)
					{
						tempfs2.Read(temps2, 0, 8);
						readval = System.BitConverter.ToDouble(temps2, 0);
						if (Math.Abs(readval) > tempmax)
						{
							tempmax = Math.Abs(readval);
						}
					}
				}
				else
				{
					for (b = a; b <= lastindex; b++)
					{
						if (Math.Abs(outsamples[b]) > tempmax)
						{
							tempmax = Math.Abs(outsamples[b]);
						}
					}
				}
				// The peak is taken over exactly the samples that get written, a..lastindex. Silence
				// has no peak and keeps gain 0.
				if (tempmax > 0)
				{
					gain = 1 / tempmax;
				}
			}
			else
			{
				// A manual gain multiplies every sample; 1.0 keeps a full-scale input at full
				// scale.
				gain = System.Convert.ToDouble(TextBox8.Text);
			}
			// Writes a 44-byte header: RIFF id and size, WAVE, a 16-byte fmt chunk, then the data
			// id and size.
			temps[0] = (byte)82;
			temps[1] = (byte)73;
			temps[2] = (byte)70;
			temps[3] = (byte)70;
			fs3.Write(temps, 0, 4);//"RIFF"

			// Data bytes plus 36, the header bytes after this field: WAVE 4, fmt header 8, fmt
			// body 16 and data header 8. lastindex-a+1 counts samples across all channels.
			l_read_a = outformat / 8 * (lastindex - a + 1L) + 36L;
			// GetBytes on a long gives 8 bytes; the first four, the low half on little-endian
			// hardware, are written, and temps is then reused for the ids.
			temps = System.BitConverter.GetBytes(l_read_a);
			fs3.Write(temps, 0, 4);

			temps[0] = (byte)87;
			temps[1] = (byte)65;
			temps[2] = (byte)86;
			temps[3] = (byte)69;
			fs3.Write(temps, 0, 4);//"WAVE"

			temps[0] = (byte)102;
			temps[1] = (byte)109;
			temps[2] = (byte)116;
			temps[3] = (byte)32;
			fs3.Write(temps, 0, 4);//"fmt "

			// fmt body size 16, followed by format tag 1 and the input's channel count.
			temps[0] = (byte)16;
			temps[1] = (byte)0;
			temps[2] = (byte)0;
			temps[3] = (byte)0;
			fs3.Write(temps, 0, 4);
			temps[0] = (byte)1;
			temps[1] = (byte)0;
			temps[2] = hWavefmt[6];
			temps[3] = (byte)0;
			fs3.Write(temps, 0, 4);
			temps = System.BitConverter.GetBytes(System.Convert.ToUInt32(TextBox3.Text));
			fs3.Write(temps, 0, 4);
			// Byte rate is rate*channels*bytes per sample; 48000 stereo 16-bit gives 192000.
			temps = System.BitConverter.GetBytes(System.Convert.ToUInt32(TextBox3.Text) * System.Convert.ToUInt32(hWavefmt[6]) * System.Convert.ToUInt32(outformat / 8));
			fs3.Write(temps, 0, 4);
			// Block align, channels times bytes per sample, is written as two bytes.
			temps = System.BitConverter.GetBytes(System.Convert.ToUInt32(hWavefmt[6]) * System.Convert.ToUInt32(outformat / 8));
			fs3.Write(temps, 0, 2);

			temps = System.BitConverter.GetBytes(outformat);
			fs3.Write(temps, 0, 2);
			temps[0] = (byte)100;
			temps[1] = (byte)97;
			temps[2] = (byte)116;
			temps[3] = (byte)97;
			fs3.Write(temps, 0, 4);//"data"
			l_read_a = outformat / 8 * (lastindex - a + 1L);
			temps = System.BitConverter.GetBytes(l_read_a);
			fs3.Write(temps, 0, 4);

			if (radioButton10.Checked)
			{
				tempfs2.Position = (long)(a * 8);

				switch (outformat)
				{
					case 8:
						for (; a <= lastindex; a++)
						{
							tempfs2.Read(temps2, 0, 8);
							readval = System.BitConverter.ToDouble(temps2, 0);
							// Scales by gain and full scale, rounds with Convert.ToInt64, which
							// rounds halves to even, and clamps to the unsigned 8-bit range around
							// 128. Example readval 0.5, gain 1: 64+128 = 192.
							l_read_a = System.Convert.ToInt64((readval * gain * 128) + 128);
							if (l_read_a > 255)
							{
								l_read_a = 255;
							}
							else if (l_read_a < 0)
							{
								l_read_a = 0;
							}

							temps = System.BitConverter.GetBytes(l_read_a);
							fs3.Write(temps, 0, 1);
						}
						break;
					case 16:
						for (; a <= lastindex; a++)
						{
							tempfs2.Read(temps2, 0, 8);
							readval = System.BitConverter.ToDouble(temps2, 0);
							l_read_a = System.Convert.ToInt64(readval * gain * 32768);
							if (l_read_a > 32767)
							{
								l_read_a = 32767;
							}
							else if (l_read_a < -32768)
							{
								l_read_a = -32768;
							}

							// The first bytes of the little-endian long are its low bytes, which
							// form the two's-complement 16-bit sample.
							temps = System.BitConverter.GetBytes(l_read_a);
							fs3.Write(temps, 0, 2);
						}
						break;

					case 24:
						for (; a <= lastindex; a++)
						{
							tempfs2.Read(temps2, 0, 8);
							readval = System.BitConverter.ToDouble(temps2, 0);
							l_read_a = System.Convert.ToInt64(readval * gain * 8388608);
							if (l_read_a > 8388607)
							{
								l_read_a = 8388607;
							}
							else if (l_read_a < -8388608)
							{
								l_read_a = -8388608;
							}

							// Three low bytes hold the signed 24-bit sample, so -1 is written as
							// FF FF FF.
							temps = System.BitConverter.GetBytes(l_read_a);
							fs3.Write(temps, 0, 3);
						}
						break;

					case 32:
						for (; a <= lastindex; a++)
						{
							tempfs2.Read(temps2, 0, 8);
							readval = System.BitConverter.ToDouble(temps2, 0);
							// readval -1.0 at gain 1 gives -2147483648, the lowest value; +1.0
							// gives 2147483648 and is clamped to 2147483647.
							l_read_a = System.Convert.ToInt64(readval * gain * 2147483648);
							if (l_read_a > 2147483647)
							{
								l_read_a = 2147483647;
							}
							else if (l_read_a < -2147483648)
							{
								l_read_a = -2147483648;
							}

							temps = System.BitConverter.GetBytes(l_read_a);
							fs3.Write(temps, 0, 4);
						}
						break;
				}
			}
			else
			{
				// Same conversion, but reading from outsamples instead of the temp file.
				switch (outformat)
				{
					case 8:
						for (; a <= lastindex; a++)
						{
							l_read_a = Convert.ToInt64(outsamples[a] * gain * 128 + 128);

							if (l_read_a > 255)
							{
								l_read_a = 255;
							}
							else if (l_read_a < 0)
							{
								l_read_a = 0;
							}

							temps = System.BitConverter.GetBytes(l_read_a);
							fs3.Write(temps, 0, 1);
						}
						break;

					case 16:
						for (; a <= lastindex; a++)
						{
							l_read_a = System.Convert.ToInt64(outsamples[a] * gain * 32768);

							if (l_read_a > 32767)
							{
								l_read_a = 32767;
							}
							else if (l_read_a < -32768)
							{
								l_read_a = -32768;
							}

							temps = System.BitConverter.GetBytes(l_read_a);
							fs3.Write(temps, 0, 2);
						}
						break;

					case 24:
						for (; a <= lastindex; a++)
						{
							l_read_a = System.Convert.ToInt64(outsamples[a] * gain * 8388608);

							if (l_read_a > 8388607)
							{
								l_read_a = 8388607;
							}
							else if (l_read_a < -8388608)
							{
								l_read_a = -8388608;
							}

							temps = System.BitConverter.GetBytes(l_read_a);
							fs3.Write(temps, 0, 3);
						}
						break;

					case 32:
						for (; a <= lastindex; a++)
						{
							l_read_a = System.Convert.ToInt64(outsamples[a] * gain * 2147483648);

							if (l_read_a > 2147483647)
							{
								l_read_a = 2147483647;
							}
							else if (l_read_a < -2147483648)
							{
								l_read_a = -2147483648;
							}

							temps = System.BitConverter.GetBytes(l_read_a);
							fs3.Write(temps, 0, 4);
						}
						break;
				}
			}
			if (radioButton10.Checked)
			{
				tempfs2.Close();
				// Here the temp file is removed after a completed conversion; after an abort,
				// releaseworker removes it.
				File.Delete(tempfilename);
			}

			fs3.Close();

			mt = (System.Environment.TickCount - mt) / 1000.0;
			// Millions of multiply-accumulates per second, since each output sample sums callnum+1
			// products. Example 1000000 outputs, callnum 256, 2 s: 128.5.
			double mmacs = outpos * (callnum + 1.0) / mt / 1000000;

			Delegate_text4 sp = new Delegate_text4(txtout);
			this.Invoke(sp, new object[] { infile + " " + System.Convert.ToString(inrate) + "Hz ->" + TextBox3.Text + "Hz " + mt.ToString("###0.00") + "sec  " + mmacs.ToString("###0.0") + "MMACS" + System.Environment.NewLine });
			mainexe = false;
		}
		/// <summary>
		/// Called through Invoke from the worker, so main never touches the log control directly.
		/// </summary>
		private void txtout(string text1)
		{
			TextBox4.Text = TextBox4.Text + text1;
		}

		/// <summary>
		/// Receives the worker's percentage through Invoke, already clamped to 0..100.
		/// </summary>
		private void valout(int val_a)
		{
			progressBar1.Value = val_a;
		}

		/// <summary>
		/// Starts the state machine at 10 with a 100 ms tick; a click while the timer runs is
		/// ignored.
		/// </summary>
		private void Button1_Click_1(object sender, System.EventArgs e)
		{
			if (Timer1.Enabled == true) return;
			this.statecounter = 10;
			Timer1.Interval = 100;
			Timer1.Start();
			return;
		}

		/// <summary>
		/// Each tick first re-checks the input box and stops if it is too short or still the
		/// placeholder. The switch then advances one state per tick, and states 30 and 1010 poll
		/// mainexe until the worker finishes.
		/// </summary>
		private void Timer1_Tick(object sender, System.EventArgs e)
		{
			string[] a;

			if (TextBox1.Text.Length < 2 | TextBox1.Text == "ファイル　又は　フォルダをドラッグ&ドロップ")
			{
				Timer1.Stop();
				Button1.Text = "開始";
				Button1.Enabled = true;
				TextBox4.Text = TextBox4.Text + "変換元ファイルが何も入力されていません" + System.Environment.NewLine;
				return;
			}
			else
			{
				Button1.Text = "実行中";
				Button1.Enabled = false;
				Button3.Enabled = true;
			}
			string[] path;
			switch (statecounter)
			{
				case 10:
					// Placeholder texts are cleared so they are never taken as paths.
					if (TextBox2.Text == "入力しなくても可。　ファイル又はフォルダをドラッグ&ドロップ")
					{
						TextBox2.Text = "";
					}
					if (TextBox9.Text == "入力しなくても可。　ファイル又はフォルダをドラッグ&ドロップ")
					{
						TextBox9.Text = "";
					}
					// Temp path: a relative default name when the box is empty, that name inside a
					// given folder, or the text itself as a file path.
					if (TextBox9.Text == "")
					{
						this.tempfilename = "tempwav.wav";

					}
					else if (System.IO.Directory.Exists(TextBox9.Text))
					{
						this.tempfilename = TextBox9.Text + "\\tempwav.wav";

					}
					else
					{
						this.tempfilename = TextBox9.Text;
					}
					// A folder goes to state 20 with its top-level .wav list and a file goes
					// straight to 1000; anything else stops with an error.
					if (Directory.Exists(TextBox1.Text))
					{
						this.infilename = Directory.GetFiles(TextBox1.Text, "*.wav", SearchOption.TopDirectoryOnly);
						if (this.infilename.Length == 0)
						{
							TextBox4.Text = TextBox4.Text + "ファイルなし" + System.Environment.NewLine;
							Timer1.Stop();
							Button1.Text = "開始";
							Button1.Enabled = true;
							Button3.Enabled = false;
							return;
						}

						else
						{
							this.statecounter = 20;
							return;
						}
					}
					else if (File.Exists(TextBox1.Text))
					{
						this.statecounter = 1000;
						return;
					}
					else
					{
						TextBox4.Text = TextBox4.Text + "ファイルが見つかりませんでした" + System.Environment.NewLine;
						Timer1.Stop();
						Button1.Text = "開始";
						Button1.Enabled = true;
						Button3.Enabled = false;
						return;

					}
				case 20:
					if (infilename.Length > 0)
					{
						this.statecounter = 30;
						return;
					}
					else
					{
						Timer1.Stop();
						Button1.Text = "開始";
						Button1.Enabled = true;
						Button3.Enabled = false;
						return;
					}

				case 30:

					// Only one file converts at a time; nothing starts while the previous worker
					// is running.
					if (mainexe == true) return;

					if (this.infilename.Length > filecounter2)
					{
						this.infile = this.infilename[filecounter2];

						// With an output folder the file keeps its name there; otherwise it is
						// written beside the inputs with .wav appended, so a.wav becomes
						// a.wav.wav.
						if (System.IO.Directory.Exists(TextBox2.Text))
						{
							path = this.infilename[this.filecounter2].Split(System.IO.Path.DirectorySeparatorChar);
							this.outfile = TextBox2.Text + System.IO.Path.DirectorySeparatorChar + path[path.Length - 1];
						}
						else
						{
							path = this.infilename[this.filecounter2].Split(System.IO.Path.DirectorySeparatorChar);
							this.outfile = this.TextBox1.Text + System.IO.Path.DirectorySeparatorChar + path[path.Length - 1] + ".wav";
						}

						this.filecounter2++;
						// Set before the thread starts so that a tick in the gap before main sets
						// it cannot launch a second worker.
						mainexe = true;

						this.mainth = new Thread(new System.Threading.ThreadStart(this.main));
						this.mainth.Start();
						return;

					}
					else
					{
						if (mainexe == true) return;
						Timer1.Stop();
						Button1.Text = "開始";
						Button1.Enabled = true;
						Button3.Enabled = false;
						// Resetting the index lets the next start walk the folder from its first
						// file again.
						this.filecounter2 = 0;
						return;

					}



				case 1000:
					{

						this.infile = TextBox1.Text;

						a = this.infile.Split(System.IO.Path.DirectorySeparatorChar);

						// An empty output gives the input path plus .wav, a folder keeps the file
						// name inside it, and any other text is the output file path.
						if (string.IsNullOrEmpty(TextBox2.Text))
						{
							this.outfile = TextBox1.Text + ".wav";
						}
						else
						{
							if (System.IO.Directory.Exists(TextBox2.Text))
							{
								this.outfile = TextBox2.Text + System.IO.Path.DirectorySeparatorChar + a[a.Length - 1];
							}
							else
							{
								this.outfile = TextBox2.Text;
							}
						}
						mainexe = true;
						this.mainth = new Thread(new System.Threading.ThreadStart(this.main));
						this.mainth.Start();
						this.statecounter = 1010;
						return;
					}
				case 1010:
					if (mainexe == true) return;
					Timer1.Stop();
					Button1.Text = "開始";
					Button1.Enabled = true;
					Button3.Enabled = false;
					return;
			}
		}

		/// <summary>
		/// Waits for the aborted worker, closes the file streams it held and deletes the temp file.
		/// </summary>
		private void releaseworker()
		{
			// Join waits until the abort has unwound main, so no stream is closed while the worker
			// is still using it.
			this.mainth.Join();
			if (this.tempfs != null) this.tempfs.Close();
			if (this.tempfs2 != null) this.tempfs2.Close();
			if (this.fs != null) this.fs.Close();
			if (this.fs3 != null) this.fs3.Close();
			if (radioButton10.Checked) File.Delete(this.tempfilename);
		}

		/// <summary>
		/// Force stop: aborts the worker, waits for it, closes its file streams, deletes the temp
		/// file and resets the buttons and the file index. Does nothing unless a worker is running.
		/// </summary>
		private void Button2_Click_1(object sender, System.EventArgs e)
		{
			// Button3's text tells the states apart: its pause label while running, and its resume
			// label after Button3_Click_1 has suspended the worker.
			if (mainexe == true & Button3.Text == "中断")
			{
				this.mainth.Abort();
				releaseworker();

				Timer1.Stop();
				Button3.Text = "中断";
				Button3.Enabled = false;
				Button1.Text = "開始";
				Button1.Enabled = true;
				this.mainexe = false;
				this.filecounter2 = 0;
				return;
			}
			else if (mainexe == true & Button3.Text == "再開")
			{
				// A suspended worker is resumed first so the abort acts on a running thread.
				this.mainth.Resume();
				this.mainth.Abort();
				releaseworker();

				Timer1.Stop();
				Button3.Text = "中断";
				Button3.Enabled = false;
				Button1.Text = "開始";
				Button1.Enabled = true;
				this.mainexe = false;
				this.filecounter2 = 0;
				return;
			}
		}

		private void Button3_Click_1(object sender, System.EventArgs e)
		{
			if (mainexe == true & Button3.Text == "中断")
			{
				// Suspend freezes main wherever it is; the timer keeps ticking but waits, because
				// mainexe stays true.
				this.mainth.Suspend();
				Button3.Text = "再開";
				return;
			}
			// Only the resume label leads to Resume, so a click with no suspended worker does
			// nothing.
			if (Button3.Text != "再開") return;
			this.mainth.Resume();
			Button3.Text = "中断";
		}

		private void RadioButton13_CheckedChanged(object sender, System.EventArgs e)
		{
			TextBox7.Enabled = false;
		}

		private void RadioButton14_CheckedChanged(object sender, System.EventArgs e)
		{
			TextBox7.Enabled = true;
		}

		private void RadioButton15_CheckedChanged(object sender, System.EventArgs e)
		{
			TextBox8.Enabled = false;
		}

		private void RadioButton16_CheckedChanged(object sender, System.EventArgs e)
		{
			TextBox8.Enabled = true;
		}

		private void TextBox2_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{

			// Only file-system drops are accepted, and each drop handler keeps just the first
			// dropped path.
			if (e.Data.GetDataPresent(System.Windows.Forms.DataFormats.FileDrop))
				e.Effect = System.Windows.Forms.DragDropEffects.Copy;
			else
				e.Effect = System.Windows.Forms.DragDropEffects.None;
		}

		private void Textbox2_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{

			string[] data = ((string[])(e.Data.GetData(System.Windows.Forms.DataFormats.FileDrop, false)));
			TextBox2.Text = data[0];
		}

		private void TextBox1_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{

			if (e.Data.GetDataPresent(System.Windows.Forms.DataFormats.FileDrop))
				e.Effect = System.Windows.Forms.DragDropEffects.Copy;
			else
				e.Effect = System.Windows.Forms.DragDropEffects.None;
		}

		private void Textbox1_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{

			string[] data = ((string[])(e.Data.GetData(System.Windows.Forms.DataFormats.FileDrop, false)));
			TextBox1.Text = data[0];
		}

		private void TextBox9_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{

			if (e.Data.GetDataPresent(System.Windows.Forms.DataFormats.FileDrop))
				e.Effect = System.Windows.Forms.DragDropEffects.Copy;
			else
				e.Effect = System.Windows.Forms.DragDropEffects.None;
		}

		private void Textbox9_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{

			string[] data = ((string[])(e.Data.GetData(System.Windows.Forms.DataFormats.FileDrop, false)));
			TextBox9.Text = data[0];
		}
		/// <summary>
		/// Sets the placeholder texts that Timer1_Tick recognises, forces the temp file on a 32-bit
		/// process, then measures free memory.
		/// </summary>
		private void Form1_Load(object sender, System.EventArgs e)
		{
			TextBox1.Text = "ファイル　又は　フォルダをドラッグ&ドロップ";
			TextBox2.Text = "入力しなくても可。　ファイル又はフォルダをドラッグ&ドロップ";
			TextBox9.Text = "入力しなくても可。　ファイル又はフォルダをドラッグ&ドロップ";

			if (System.IntPtr.Size == 4)
			{
				radioButton10.Checked = true;
			}

			System.Runtime.MemoryFailPoint mfp = null;
			int cdseconds = 0;
			float cdminutes = 0f;


			try
			{
				memallocate = 1;
				// Probes MemoryFailPoint at 1, 3, 5 ... MB until one throws, leaving memallocate
				// at the first size refused. If none fails, the loop ends at 10001 and no message
				// is shown.
				while (memallocate < 10000)
				{
					mfp = new System.Runtime.MemoryFailPoint(memallocate);
					mfp.Dispose();
					memallocate += 2;
				}
			}
			catch
			{
				// Under 230 MB the no-temp option is disabled and the temp file forced, the same
				// threshold main uses to size the kernel.
				if (memallocate < 230)
				{
					TextBox4.Text = "メモリ確保可能 " + System.Convert.ToString(memallocate) + "MB <-230MByte以下なので機能制限中" + System.Environment.NewLine;
					radioButton11.Enabled = false;
					radioButton10.Checked = true;
				}
				else
				{

					// The reported capacity is computed from memallocate on 32-bit, while 64-bit
					// shows fixed figures.
					if (System.IntPtr.Size == 4)
					{
						cdseconds = (memallocate * 41800 - 416666) / 88200;
						cdminutes = (memallocate * 41800 - 416666) / 5292000f;

					}
					else
					{
						cdseconds = 3043;
						cdminutes = 50.724762f;
					}
					TextBox4.Text = "メモリ確保" + System.Convert.ToString(memallocate) + "MB CD音質換算で" + System.Convert.ToString(cdseconds) + "秒 (" + cdminutes.ToString("###0.0") + ")分まで中間ファイル作成せずに変換可能？" + System.Environment.NewLine;
				}
			}
		}

		/// <summary>
		/// Keeps the log and path boxes stretched with the window, using fixed margins.
		/// </summary>
		private void Form1_SizeChanged(object sender, System.EventArgs e)
		{//単純な大きさ変更
			TextBox4.Width = this.Width - 30;
			TextBox4.Height = (this.Height - 455);
			TextBox1.Width = this.Width - 127;
			TextBox2.Width = this.Width - 127;
		}

		private void TextBox4_DoubleClick(object sender, System.EventArgs e)
		{
			TextBox4.Text = "";
		}

		/// <summary>
		/// The temp path box is editable only while the temp file option is selected.
		/// </summary>
		private void radioButton11_CheckedChanged(object sender, System.EventArgs e)
		{
			TextBox9.Enabled = false;
		}

		private void radioButton10_CheckedChanged(object sender, System.EventArgs e)
		{
			TextBox9.Enabled = true;
		}

		/// <summary>
		/// The cutoff box is editable only for a manual cutoff, the only case where main reads
		/// TextBox7.
		/// </summary>
		private void RadioButton14_CheckedChanged_1(object sender, System.EventArgs e)
		{
			TextBox7.Enabled = true;
		}

		private void RadioButton13_CheckedChanged_1(object sender, System.EventArgs e)
		{
			TextBox7.Enabled = false;
		}

		/// <summary>
		/// The gain box is disabled under peak normalisation, where main computes the gain itself.
		/// </summary>
		private void RadioButton15_CheckedChanged_1(object sender, System.EventArgs e)
		{
			TextBox8.Enabled = false;
		}

		private void RadioButton16_CheckedChanged_1(object sender, System.EventArgs e)
		{
			TextBox8.Enabled = true;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}


		/// <summary>
		/// Designer layout. Defaults: output rate 48000, pitch 1.0, filter length 256, automatic
		/// window and cutoff, original bit depth, manual gain 1.0 and no temp file.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.Label9 = new System.Windows.Forms.Label();
			this.Label5 = new System.Windows.Forms.Label();
			this.GroupBox6 = new System.Windows.Forms.GroupBox();
			this.Label6 = new System.Windows.Forms.Label();
			this.TextBox7 = new System.Windows.Forms.TextBox();
			this.RadioButton14 = new System.Windows.Forms.RadioButton();
			this.RadioButton13 = new System.Windows.Forms.RadioButton();
			this.Label7 = new System.Windows.Forms.Label();
			this.GroupBox3 = new System.Windows.Forms.GroupBox();
			this.RadioButton9 = new System.Windows.Forms.RadioButton();
			this.RadioButton8 = new System.Windows.Forms.RadioButton();
			this.RadioButton7 = new System.Windows.Forms.RadioButton();
			this.RadioButton6 = new System.Windows.Forms.RadioButton();
			this.RadioButton5 = new System.Windows.Forms.RadioButton();
			this.Button1 = new System.Windows.Forms.Button();
			this.Button3 = new System.Windows.Forms.Button();
			this.GroupBox7 = new System.Windows.Forms.GroupBox();
			this.TextBox8 = new System.Windows.Forms.TextBox();
			this.RadioButton16 = new System.Windows.Forms.RadioButton();
			this.RadioButton15 = new System.Windows.Forms.RadioButton();
			this.Button2 = new System.Windows.Forms.Button();
			this.TextBox6 = new System.Windows.Forms.TextBox();
			this.Timer1 = new System.Windows.Forms.Timer(this.components);
			this.GroupBox4 = new System.Windows.Forms.GroupBox();
			this.TextBox3 = new System.Windows.Forms.TextBox();
			this.Label3 = new System.Windows.Forms.Label();
			this.GroupBox1 = new System.Windows.Forms.GroupBox();
			this.RadioButton12 = new System.Windows.Forms.RadioButton();
			this.RadioButton4 = new System.Windows.Forms.RadioButton();
			this.RadioButton3 = new System.Windows.Forms.RadioButton();
			this.RadioButton2 = new System.Windows.Forms.RadioButton();
			this.RadioButton1 = new System.Windows.Forms.RadioButton();
			this.Label1 = new System.Windows.Forms.Label();
			this.Label4 = new System.Windows.Forms.Label();
			this.TextBox5 = new System.Windows.Forms.TextBox();
			this.TextBox2 = new System.Windows.Forms.TextBox();
			this.Label2 = new System.Windows.Forms.Label();
			this.TextBox1 = new System.Windows.Forms.TextBox();
			this.GroupBox2 = new System.Windows.Forms.GroupBox();
			this.TextBox4 = new System.Windows.Forms.TextBox();
			this.Label8 = new System.Windows.Forms.Label();
			this.TextBox9 = new System.Windows.Forms.TextBox();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.radioButton11 = new System.Windows.Forms.RadioButton();
			this.radioButton10 = new System.Windows.Forms.RadioButton();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.GroupBox6.SuspendLayout();
			this.GroupBox3.SuspendLayout();
			this.GroupBox7.SuspendLayout();
			this.GroupBox4.SuspendLayout();
			this.GroupBox1.SuspendLayout();
			this.GroupBox2.SuspendLayout();
			this.groupBox5.SuspendLayout();
			this.SuspendLayout();
			// 
			// Label9
			// 
			this.Label9.AutoSize = true;
			this.Label9.Location = new System.Drawing.Point(7, 77);
			this.Label9.Name = "Label9";
			this.Label9.Size = new System.Drawing.Size(30, 12);
			this.Label9.TabIndex = 11;
			this.Label9.Text = "ピッチ";
			// 
			// Label5
			// 
			this.Label5.AutoSize = true;
			this.Label5.Location = new System.Drawing.Point(94, 77);
			this.Label5.Name = "Label5";
			this.Label5.Size = new System.Drawing.Size(17, 12);
			this.Label5.TabIndex = 10;
			this.Label5.Text = "倍";
			// 
			// GroupBox6
			// 
			this.GroupBox6.Controls.Add(this.Label6);
			this.GroupBox6.Controls.Add(this.TextBox7);
			this.GroupBox6.Controls.Add(this.RadioButton14);
			this.GroupBox6.Controls.Add(this.RadioButton13);
			this.GroupBox6.Location = new System.Drawing.Point(11, 328);
			this.GroupBox6.Name = "GroupBox6";
			this.GroupBox6.Size = new System.Drawing.Size(423, 44);
			this.GroupBox6.TabIndex = 25;
			this.GroupBox6.TabStop = false;
			this.GroupBox6.Text = "フィルタのカットオフ周波数";
			// 
			// Label6
			// 
			this.Label6.AutoSize = true;
			this.Label6.Location = new System.Drawing.Point(213, 14);
			this.Label6.Name = "Label6";
			this.Label6.Size = new System.Drawing.Size(153, 24);
			this.Label6.TabIndex = 3;
			this.Label6.Text = "←比率で設定　\r\n　1.0で正規のナイキスト周波数";
			// 
			// TextBox7
			// 
			this.TextBox7.Enabled = false;
			this.TextBox7.Location = new System.Drawing.Point(138, 16);
			this.TextBox7.Name = "TextBox7";
			this.TextBox7.Size = new System.Drawing.Size(69, 19);
			this.TextBox7.TabIndex = 2;
			this.TextBox7.Text = "1.0";
			// 
			// RadioButton14
			// 
			this.RadioButton14.AutoSize = true;
			this.RadioButton14.Location = new System.Drawing.Point(81, 18);
			this.RadioButton14.Name = "RadioButton14";
			this.RadioButton14.Size = new System.Drawing.Size(47, 16);
			this.RadioButton14.TabIndex = 1;
			this.RadioButton14.Text = "手動";
			this.RadioButton14.UseVisualStyleBackColor = true;
			this.RadioButton14.CheckedChanged += new System.EventHandler(this.RadioButton14_CheckedChanged_1);
			// 
			// RadioButton13
			// 
			this.RadioButton13.AutoSize = true;
			this.RadioButton13.Checked = true;
			this.RadioButton13.Location = new System.Drawing.Point(20, 19);
			this.RadioButton13.Name = "RadioButton13";
			this.RadioButton13.Size = new System.Drawing.Size(47, 16);
			this.RadioButton13.TabIndex = 0;
			this.RadioButton13.TabStop = true;
			this.RadioButton13.Text = "自動";
			this.RadioButton13.UseVisualStyleBackColor = true;
			this.RadioButton13.CheckedChanged += new System.EventHandler(this.RadioButton13_CheckedChanged_1);
			// 
			// Label7
			// 
			this.Label7.AutoSize = true;
			this.Label7.Location = new System.Drawing.Point(274, 20);
			this.Label7.Name = "Label7";
			this.Label7.Size = new System.Drawing.Size(17, 12);
			this.Label7.TabIndex = 6;
			this.Label7.Text = "倍";
			// 
			// GroupBox3
			// 
			this.GroupBox3.Controls.Add(this.RadioButton9);
			this.GroupBox3.Controls.Add(this.RadioButton8);
			this.GroupBox3.Controls.Add(this.RadioButton7);
			this.GroupBox3.Controls.Add(this.RadioButton6);
			this.GroupBox3.Controls.Add(this.RadioButton5);
			this.GroupBox3.Location = new System.Drawing.Point(115, 12);
			this.GroupBox3.Name = "GroupBox3";
			this.GroupBox3.Size = new System.Drawing.Size(299, 62);
			this.GroupBox3.TabIndex = 2;
			this.GroupBox3.TabStop = false;
			this.GroupBox3.Text = "窓関数";
			// 
			// RadioButton9
			// 
			this.RadioButton9.AutoSize = true;
			this.RadioButton9.Location = new System.Drawing.Point(148, 40);
			this.RadioButton9.Name = "RadioButton9";
			this.RadioButton9.Size = new System.Drawing.Size(142, 16);
			this.RadioButton9.TabIndex = 5;
			this.RadioButton9.TabStop = true;
			this.RadioButton9.Text = "ブラックマンハリス(11term)";
			this.RadioButton9.UseVisualStyleBackColor = true;
			// 
			// RadioButton8
			// 
			this.RadioButton8.AutoSize = true;
			this.RadioButton8.Location = new System.Drawing.Point(6, 40);
			this.RadioButton8.Name = "RadioButton8";
			this.RadioButton8.Size = new System.Drawing.Size(136, 16);
			this.RadioButton8.TabIndex = 4;
			this.RadioButton8.TabStop = true;
			this.RadioButton8.Text = "ブラックマンハリス(7term)";
			this.RadioButton8.UseVisualStyleBackColor = true;
			// 
			// RadioButton7
			// 
			this.RadioButton7.AutoSize = true;
			this.RadioButton7.Location = new System.Drawing.Point(125, 18);
			this.RadioButton7.Name = "RadioButton7";
			this.RadioButton7.Size = new System.Drawing.Size(136, 16);
			this.RadioButton7.TabIndex = 3;
			this.RadioButton7.TabStop = true;
			this.RadioButton7.Text = "ブラックマンハリス(4term)";
			this.RadioButton7.UseVisualStyleBackColor = true;
			// 
			// RadioButton6
			// 
			this.RadioButton6.AutoSize = true;
			this.RadioButton6.Location = new System.Drawing.Point(59, 18);
			this.RadioButton6.Name = "RadioButton6";
			this.RadioButton6.Size = new System.Drawing.Size(60, 16);
			this.RadioButton6.TabIndex = 2;
			this.RadioButton6.TabStop = true;
			this.RadioButton6.Text = "ハニング";
			this.RadioButton6.UseVisualStyleBackColor = true;
			// 
			// RadioButton5
			// 
			this.RadioButton5.AutoSize = true;
			this.RadioButton5.Checked = true;
			this.RadioButton5.Location = new System.Drawing.Point(6, 18);
			this.RadioButton5.Name = "RadioButton5";
			this.RadioButton5.Size = new System.Drawing.Size(47, 16);
			this.RadioButton5.TabIndex = 1;
			this.RadioButton5.TabStop = true;
			this.RadioButton5.Text = "自動";
			this.RadioButton5.UseVisualStyleBackColor = true;
			// 
			// Button1
			// 
			this.Button1.Location = new System.Drawing.Point(10, 389);
			this.Button1.Name = "Button1";
			this.Button1.Size = new System.Drawing.Size(59, 23);
			this.Button1.TabIndex = 24;
			this.Button1.Text = "開始";
			this.Button1.UseVisualStyleBackColor = true;
			this.Button1.Click += new System.EventHandler(this.Button1_Click_1);
			// 
			// Button3
			// 
			this.Button3.Enabled = false;
			this.Button3.Location = new System.Drawing.Point(76, 389);
			this.Button3.Name = "Button3";
			this.Button3.Size = new System.Drawing.Size(64, 23);
			this.Button3.TabIndex = 27;
			this.Button3.Text = "中断";
			this.Button3.UseVisualStyleBackColor = true;
			this.Button3.Click += new System.EventHandler(this.Button3_Click_1);
			// 
			// GroupBox7
			// 
			this.GroupBox7.Controls.Add(this.Label7);
			this.GroupBox7.Controls.Add(this.TextBox8);
			this.GroupBox7.Controls.Add(this.RadioButton16);
			this.GroupBox7.Controls.Add(this.RadioButton15);
			this.GroupBox7.Location = new System.Drawing.Point(110, 10);
			this.GroupBox7.Name = "GroupBox7";
			this.GroupBox7.Size = new System.Drawing.Size(305, 44);
			this.GroupBox7.TabIndex = 8;
			this.GroupBox7.TabStop = false;
			this.GroupBox7.Text = "音量";
			// 
			// TextBox8
			// 
			this.TextBox8.Location = new System.Drawing.Point(215, 17);
			this.TextBox8.Name = "TextBox8";
			this.TextBox8.Size = new System.Drawing.Size(53, 19);
			this.TextBox8.TabIndex = 2;
			this.TextBox8.Text = "1.0";
			// 
			// RadioButton16
			// 
			this.RadioButton16.AutoSize = true;
			this.RadioButton16.Checked = true;
			this.RadioButton16.Location = new System.Drawing.Point(132, 18);
			this.RadioButton16.Name = "RadioButton16";
			this.RadioButton16.Size = new System.Drawing.Size(80, 16);
			this.RadioButton16.TabIndex = 1;
			this.RadioButton16.TabStop = true;
			this.RadioButton16.Text = "音量を指定";
			this.RadioButton16.UseVisualStyleBackColor = true;
			this.RadioButton16.CheckedChanged += new System.EventHandler(this.RadioButton16_CheckedChanged_1);
			// 
			// RadioButton15
			// 
			this.RadioButton15.AutoSize = true;
			this.RadioButton15.Location = new System.Drawing.Point(9, 18);
			this.RadioButton15.Name = "RadioButton15";
			this.RadioButton15.Size = new System.Drawing.Size(117, 16);
			this.RadioButton15.TabIndex = 0;
			this.RadioButton15.Text = "最大音量で正規化";
			this.RadioButton15.UseVisualStyleBackColor = true;
			this.RadioButton15.CheckedChanged += new System.EventHandler(this.RadioButton15_CheckedChanged_1);
			// 
			// Button2
			// 
			this.Button2.Location = new System.Drawing.Point(146, 389);
			this.Button2.Name = "Button2";
			this.Button2.Size = new System.Drawing.Size(68, 23);
			this.Button2.TabIndex = 26;
			this.Button2.Text = "強制停止";
			this.Button2.UseVisualStyleBackColor = true;
			this.Button2.Click += new System.EventHandler(this.Button2_Click_1);
			// 
			// TextBox6
			// 
			this.TextBox6.Location = new System.Drawing.Point(38, 74);
			this.TextBox6.Name = "TextBox6";
			this.TextBox6.Size = new System.Drawing.Size(52, 19);
			this.TextBox6.TabIndex = 9;
			this.TextBox6.Text = "1.0";
			// 
			// Timer1
			// 
			this.Timer1.Tick += new System.EventHandler(this.Timer1_Tick);
			// 
			// GroupBox4
			// 
			this.GroupBox4.Controls.Add(this.Label9);
			this.GroupBox4.Controls.Add(this.Label5);
			this.GroupBox4.Controls.Add(this.TextBox6);
			this.GroupBox4.Controls.Add(this.GroupBox7);
			this.GroupBox4.Controls.Add(this.TextBox3);
			this.GroupBox4.Controls.Add(this.Label3);
			this.GroupBox4.Controls.Add(this.GroupBox1);
			this.GroupBox4.Location = new System.Drawing.Point(11, 126);
			this.GroupBox4.Name = "GroupBox4";
			this.GroupBox4.Size = new System.Drawing.Size(423, 105);
			this.GroupBox4.TabIndex = 23;
			this.GroupBox4.TabStop = false;
			this.GroupBox4.Text = "変換後のファイル";
			// 
			// TextBox3
			// 
			this.TextBox3.Location = new System.Drawing.Point(38, 30);
			this.TextBox3.Name = "TextBox3";
			this.TextBox3.Size = new System.Drawing.Size(52, 19);
			this.TextBox3.TabIndex = 4;
			this.TextBox3.Text = "48000";
			// 
			// Label3
			// 
			this.Label3.AutoSize = true;
			this.Label3.Location = new System.Drawing.Point(10, 16);
			this.Label3.Name = "Label3";
			this.Label3.Size = new System.Drawing.Size(94, 12);
			this.Label3.TabIndex = 5;
			this.Label3.Text = "サンプリング周波数";
			// 
			// GroupBox1
			// 
			this.GroupBox1.Controls.Add(this.RadioButton12);
			this.GroupBox1.Controls.Add(this.RadioButton4);
			this.GroupBox1.Controls.Add(this.RadioButton3);
			this.GroupBox1.Controls.Add(this.RadioButton2);
			this.GroupBox1.Controls.Add(this.RadioButton1);
			this.GroupBox1.Location = new System.Drawing.Point(135, 60);
			this.GroupBox1.Name = "GroupBox1";
			this.GroupBox1.Size = new System.Drawing.Size(280, 39);
			this.GroupBox1.TabIndex = 7;
			this.GroupBox1.TabStop = false;
			this.GroupBox1.Text = "量子化Bit数";
			// 
			// RadioButton12
			// 
			this.RadioButton12.AutoSize = true;
			this.RadioButton12.Checked = true;
			this.RadioButton12.Location = new System.Drawing.Point(210, 15);
			this.RadioButton12.Name = "RadioButton12";
			this.RadioButton12.Size = new System.Drawing.Size(66, 16);
			this.RadioButton12.TabIndex = 4;
			this.RadioButton12.TabStop = true;
			this.RadioButton12.Text = "変更なし";
			this.RadioButton12.UseVisualStyleBackColor = true;
			// 
			// RadioButton4
			// 
			this.RadioButton4.AutoSize = true;
			this.RadioButton4.Location = new System.Drawing.Point(159, 15);
			this.RadioButton4.Name = "RadioButton4";
			this.RadioButton4.Size = new System.Drawing.Size(50, 16);
			this.RadioButton4.TabIndex = 3;
			this.RadioButton4.TabStop = true;
			this.RadioButton4.Text = "32Bit";
			this.RadioButton4.UseVisualStyleBackColor = true;
			// 
			// RadioButton3
			// 
			this.RadioButton3.AutoSize = true;
			this.RadioButton3.Location = new System.Drawing.Point(105, 15);
			this.RadioButton3.Name = "RadioButton3";
			this.RadioButton3.Size = new System.Drawing.Size(50, 16);
			this.RadioButton3.TabIndex = 2;
			this.RadioButton3.TabStop = true;
			this.RadioButton3.Text = "24Bit";
			this.RadioButton3.UseVisualStyleBackColor = true;
			// 
			// RadioButton2
			// 
			this.RadioButton2.AutoSize = true;
			this.RadioButton2.Location = new System.Drawing.Point(53, 15);
			this.RadioButton2.Name = "RadioButton2";
			this.RadioButton2.Size = new System.Drawing.Size(50, 16);
			this.RadioButton2.TabIndex = 1;
			this.RadioButton2.TabStop = true;
			this.RadioButton2.Text = "16Bit";
			this.RadioButton2.UseVisualStyleBackColor = true;
			// 
			// RadioButton1
			// 
			this.RadioButton1.AutoSize = true;
			this.RadioButton1.Location = new System.Drawing.Point(6, 15);
			this.RadioButton1.Name = "RadioButton1";
			this.RadioButton1.Size = new System.Drawing.Size(44, 16);
			this.RadioButton1.TabIndex = 0;
			this.RadioButton1.TabStop = true;
			this.RadioButton1.Text = "8Bit";
			this.RadioButton1.UseVisualStyleBackColor = true;
			// 
			// Label1
			// 
			this.Label1.AutoSize = true;
			this.Label1.Location = new System.Drawing.Point(13, 14);
			this.Label1.Name = "Label1";
			this.Label1.Size = new System.Drawing.Size(78, 24);
			this.Label1.TabIndex = 17;
			this.Label1.Text = "変換元ファイル\r\nまたはフォルダー";
			// 
			// Label4
			// 
			this.Label4.AutoSize = true;
			this.Label4.Location = new System.Drawing.Point(6, 22);
			this.Label4.Name = "Label4";
			this.Label4.Size = new System.Drawing.Size(25, 12);
			this.Label4.TabIndex = 1;
			this.Label4.Text = "長さ";
			// 
			// TextBox5
			// 
			this.TextBox5.Location = new System.Drawing.Point(37, 18);
			this.TextBox5.Name = "TextBox5";
			this.TextBox5.Size = new System.Drawing.Size(53, 19);
			this.TextBox5.TabIndex = 0;
			this.TextBox5.Text = "256";
			// 
			// TextBox2
			// 
			this.TextBox2.AllowDrop = true;
			this.TextBox2.Location = new System.Drawing.Point(97, 47);
			this.TextBox2.Name = "TextBox2";
			this.TextBox2.Size = new System.Drawing.Size(329, 19);
			this.TextBox2.TabIndex = 20;
			this.TextBox2.DragDrop += new System.Windows.Forms.DragEventHandler(this.Textbox2_DragDrop);
			this.TextBox2.DragEnter += new System.Windows.Forms.DragEventHandler(this.TextBox2_DragEnter);
			// 
			// Label2
			// 
			this.Label2.AutoSize = true;
			this.Label2.Location = new System.Drawing.Point(13, 44);
			this.Label2.Name = "Label2";
			this.Label2.Size = new System.Drawing.Size(78, 24);
			this.Label2.TabIndex = 18;
			this.Label2.Text = "変換先ファイル\r\nまたはフォルダー";
			// 
			// TextBox1
			// 
			this.TextBox1.AllowDrop = true;
			this.TextBox1.Location = new System.Drawing.Point(97, 14);
			this.TextBox1.Name = "TextBox1";
			this.TextBox1.Size = new System.Drawing.Size(329, 19);
			this.TextBox1.TabIndex = 19;
			this.TextBox1.DragDrop += new System.Windows.Forms.DragEventHandler(this.Textbox1_DragDrop);
			this.TextBox1.DragEnter += new System.Windows.Forms.DragEventHandler(this.TextBox1_DragEnter);
			// 
			// GroupBox2
			// 
			this.GroupBox2.Controls.Add(this.GroupBox3);
			this.GroupBox2.Controls.Add(this.Label4);
			this.GroupBox2.Controls.Add(this.TextBox5);
			this.GroupBox2.Location = new System.Drawing.Point(11, 237);
			this.GroupBox2.Name = "GroupBox2";
			this.GroupBox2.Size = new System.Drawing.Size(423, 85);
			this.GroupBox2.TabIndex = 22;
			this.GroupBox2.TabStop = false;
			this.GroupBox2.Text = "フィルタ係数";
			// 
			// TextBox4
			// 
			this.TextBox4.Location = new System.Drawing.Point(10, 418);
			this.TextBox4.Multiline = true;
			this.TextBox4.Name = "TextBox4";
			this.TextBox4.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.TextBox4.Size = new System.Drawing.Size(424, 132);
			this.TextBox4.TabIndex = 21;
			this.TextBox4.DoubleClick += new System.EventHandler(this.TextBox4_DoubleClick);
			// 
			// Label8
			// 
			this.Label8.AutoSize = true;
			this.Label8.Location = new System.Drawing.Point(226, 398);
			this.Label8.Name = "Label8";
			this.Label8.Size = new System.Drawing.Size(162, 12);
			this.Label8.TabIndex = 28;
			this.Label8.Text = "↓ステータス　ダブルクリックで消去";
			// 
			// TextBox9
			// 
			this.TextBox9.AllowDrop = true;
			this.TextBox9.Enabled = false;
			this.TextBox9.Location = new System.Drawing.Point(85, 19);
			this.TextBox9.Name = "TextBox9";
			this.TextBox9.Size = new System.Drawing.Size(329, 19);
			this.TextBox9.TabIndex = 29;
			this.TextBox9.DragDrop += new System.Windows.Forms.DragEventHandler(this.Textbox9_DragDrop);
			this.TextBox9.DragEnter += new System.Windows.Forms.DragEventHandler(this.TextBox9_DragEnter);
			// 
			// groupBox5
			// 
			this.groupBox5.Controls.Add(this.radioButton11);
			this.groupBox5.Controls.Add(this.radioButton10);
			this.groupBox5.Controls.Add(this.TextBox9);
			this.groupBox5.Location = new System.Drawing.Point(11, 72);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(423, 53);
			this.groupBox5.TabIndex = 31;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "中間ファイル";
			// 
			// radioButton11
			// 
			this.radioButton11.AutoSize = true;
			this.radioButton11.Checked = true;
			this.radioButton11.Location = new System.Drawing.Point(15, 32);
			this.radioButton11.Name = "radioButton11";
			this.radioButton11.Size = new System.Drawing.Size(63, 16);
			this.radioButton11.TabIndex = 31;
			this.radioButton11.TabStop = true;
			this.radioButton11.Text = "作らない";
			this.radioButton11.UseVisualStyleBackColor = true;
			this.radioButton11.CheckedChanged += new System.EventHandler(this.radioButton11_CheckedChanged);
			// 
			// radioButton10
			// 
			this.radioButton10.AutoSize = true;
			this.radioButton10.Location = new System.Drawing.Point(15, 14);
			this.radioButton10.Name = "radioButton10";
			this.radioButton10.Size = new System.Drawing.Size(44, 16);
			this.radioButton10.TabIndex = 30;
			this.radioButton10.Text = "作る";
			this.radioButton10.UseVisualStyleBackColor = true;
			this.radioButton10.CheckedChanged += new System.EventHandler(this.radioButton10_CheckedChanged);
			// 
			// progressBar1
			// 
			this.progressBar1.Location = new System.Drawing.Point(11, 373);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(423, 10);
			this.progressBar1.TabIndex = 32;
			// 
			// Form1
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(448, 561);
			this.Controls.Add(this.progressBar1);
			this.Controls.Add(this.groupBox5);
			this.Controls.Add(this.GroupBox6);
			this.Controls.Add(this.Button1);
			this.Controls.Add(this.Button3);
			this.Controls.Add(this.Button2);
			this.Controls.Add(this.GroupBox4);
			this.Controls.Add(this.Label1);
			this.Controls.Add(this.TextBox2);
			this.Controls.Add(this.Label2);
			this.Controls.Add(this.TextBox1);
			this.Controls.Add(this.GroupBox2);
			this.Controls.Add(this.TextBox4);
			this.Controls.Add(this.Label8);
			this.Name = "Form1";
			this.Text = "wave音サンプリング周波数変換";
			this.Load += new System.EventHandler(this.Form1_Load);
			this.Resize += new System.EventHandler(this.Form1_SizeChanged);
			this.GroupBox6.ResumeLayout(false);
			this.GroupBox6.PerformLayout();
			this.GroupBox3.ResumeLayout(false);
			this.GroupBox3.PerformLayout();
			this.GroupBox7.ResumeLayout(false);
			this.GroupBox7.PerformLayout();
			this.GroupBox4.ResumeLayout(false);
			this.GroupBox4.PerformLayout();
			this.GroupBox1.ResumeLayout(false);
			this.GroupBox1.PerformLayout();
			this.GroupBox2.ResumeLayout(false);
			this.GroupBox2.PerformLayout();
			this.groupBox5.ResumeLayout(false);
			this.groupBox5.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		/// <summary>
		/// Signatures main uses to Invoke txtout and valout on the UI thread.
		/// </summary>
		private delegate void Delegate_text4(string text1);
		private delegate void Delegate_progressbar1(int val_a);
	}
}
