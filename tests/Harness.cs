using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace sampchg.Tests
{
	/// <summary>
	/// Drives a shown Form1 through its controls, as a user would, in a folder of its own.
	/// </summary>
	public sealed class Ui : IDisposable
	{
		public readonly Form1 Form = new Form1();
		public readonly string Dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "sampchg" + Guid.NewGuid().ToString("N"))).FullName;

		public Ui()
		{
			this.Form.Show();
			Application.DoEvents();
		}

		public T Get<T>(string name) where T : Control
		{
			return (T)this.Form.Controls.Find(name, true)[0];
		}

		public string this[string name]
		{
			get { return this.Get<Control>(name).Text; }
			set { this.Get<Control>(name).Text = value; }
		}

		public void Check(string name)
		{
			this.Get<RadioButton>(name).Checked = true;
		}

		public string In(string name)
		{
			return Path.Combine(this.Dir, name);
		}

		/// <summary>
		/// Pumps the message loop until the condition holds, at least minMs and at most two minutes.
		/// </summary>
		public void Pump(Func<bool> done, int minMs = 0)
		{
			var watch = Stopwatch.StartNew();
			while (!done() || watch.ElapsedMilliseconds < minMs)
			{
				Assert.True(watch.ElapsedMilliseconds < 120000, "timed out");
				Application.DoEvents();
				System.Threading.Thread.Sleep(5);
			}
		}

		/// <summary>
		/// Clears the status, clicks 開始 and waits until it is enabled again; returns the status.
		/// </summary>
		public string Run()
		{
			this["TextBox4"] = "";
			this.Get<Button>("Button1").PerformClick();
			this.Pump(() => this.Get<Button>("Button1").Enabled, 400);
			return this["TextBox4"];
		}

		public void Dispose()
		{
			this.Form.Dispose();
			Directory.Delete(this.Dir, true);
		}
	}

	/// <summary>
	/// Writes and reads PCM WAV files; samples are doubles in -1..1, 8-bit unsigned.
	/// </summary>
	public static class Wav
	{
		public static string Write(string path, int rate, int channels, int bits, int frames, Func<int, int, double> sample)
		{
			int bytes = bits / 8;
			long full = 1L << (bits - 1);
			var w = new BinaryWriter(File.Create(path));
			w.Write(new[] { 'R', 'I', 'F', 'F' });
			w.Write(36 + frames * channels * bytes);
			w.Write(new[] { 'W', 'A', 'V', 'E', 'f', 'm', 't', ' ' });
			w.Write(16);
			w.Write((short)1);
			w.Write((short)channels);
			w.Write(rate);
			w.Write(rate * channels * bytes);
			w.Write((short)(channels * bytes));
			w.Write((short)bits);
			w.Write(new[] { 'd', 'a', 't', 'a' });
			w.Write(frames * channels * bytes);
			for (int n = 0; n < frames; n++)
			{
				for (int c = 0; c < channels; c++)
				{
					long v = (long)Math.Round(sample(n, c) * full);
					v = Math.Max(-full, Math.Min(full - 1, v));
					if (bits == 8)
					{
						v += 128;
					}
					for (int i = 0; i < bytes; i++)
					{
						w.Write((byte)(v >> (8 * i)));
					}
				}
			}
			w.Close();
			return path;
		}

		/// <summary>
		/// Returns the samples per channel and gives the header's rate and bit depth.
		/// </summary>
		public static double[][] Read(string path, out int rate, out int bits)
		{
			byte[] b = File.ReadAllBytes(path);
			int channels = BitConverter.ToInt16(b, 22);
			rate = BitConverter.ToInt32(b, 24);
			bits = BitConverter.ToInt16(b, 34);
			int bytes = bits / 8;
			Assert.Equal(b.Length - 8, BitConverter.ToInt32(b, 4));
			Assert.Equal(b.Length - 44, BitConverter.ToInt32(b, 40));
			Assert.Equal(0, (b.Length - 44) % (channels * bytes));
			int frames = BitConverter.ToInt32(b, 40) / bytes / channels;
			var x = new double[channels][];
			for (int c = 0; c < channels; c++)
			{
				x[c] = new double[frames];
				for (int n = 0; n < frames; n++)
				{
					int at = 44 + (n * channels + c) * bytes;
					long v = 0;
					for (int i = 0; i < bytes; i++)
					{
						v |= (long)b[at + i] << (8 * i);
					}
					v = bits == 8 ? v - 128 : v << (64 - bits) >> (64 - bits);
					x[c][n] = v / (double)(1L << (bits - 1));
				}
			}
			return x;
		}

		/// <summary>
		/// Amplitude of the sine at freq Hz over the middle half of x.
		/// </summary>
		public static double Level(double[] x, int rate, double freq)
		{
			double re = 0, im = 0;
			int from = x.Length / 4, to = 3 * x.Length / 4;
			for (int n = from; n < to; n++)
			{
				re += x[n] * Math.Cos(2 * Math.PI * freq * n / rate);
				im += x[n] * Math.Sin(2 * Math.PI * freq * n / rate);
			}
			return 2 * Math.Sqrt(re * re + im * im) / (to - from);
		}

		/// <summary>
		/// Index of the largest magnitude in x[from..to).
		/// </summary>
		public static int Peak(double[] x, int from, int to)
		{
			int at = from;
			for (int n = from; n < to; n++)
			{
				if (Math.Abs(x[n]) > Math.Abs(x[at]))
				{
					at = n;
				}
			}
			return at;
		}
	}
}
