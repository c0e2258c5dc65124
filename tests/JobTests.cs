/*
 * Drives the program's Form1 through the Ui helper the way a user would: each test writes WAV
 * inputs with Wav.Write, sets controls by name through ui[...] and ui.Check, starts a conversion
 * with ui.Run, which returns the status text, and reads the result back with Wav.Read. Checks
 * cover rate, bit depth, channel count, length, tone level and status lines. Every test owns one
 * Ui inside a using block, and files are made under ui.In paths. State set on a control carries
 * into the next Run in the same test, so the order of steps inside a test matters.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace sampchg.Tests
{
	/// <summary>
	/// One test a job of shared/JOBS.md, through Form1 as the program shows it.
	/// </summary>
	public class JobTests
	{
		const string Hint = "入力しなくても可。　ファイル又はフォルダをドラッグ&ドロップ";

		/// <summary>
		/// Builds a sample generator taking sample index n and channel c; the channel is ignored,
		/// so every channel gets the same tone, e.g. 1000 Hz at 44100 Hz repeats every 44.1
		/// samples.
		/// </summary>
		static Func<int, int, double> Sine(double freq, int rate, double amp)
		{
			return (n, c) => amp * Math.Sin(2 * Math.PI * freq * n / rate);
		}

		[Fact]
		public void StartShowsHintsAndRestrictedMemoryMode()
		{
			using (var ui = new Ui())
			{
				// Startup state: hint texts in the path boxes, and radioButton10 checked while
				// radioButton11 is disabled.
				Assert.Equal("ファイル　又は　フォルダをドラッグ&ドロップ", ui["TextBox1"]);
				Assert.Equal(Hint, ui["TextBox2"]);
				Assert.Equal(Hint, ui["TextBox9"]);
				Assert.StartsWith("メモリ確保可能 1MB", ui["TextBox4"]);
				Assert.True(ui.Get<RadioButton>("radioButton10").Checked);
				Assert.False(ui.Get<RadioButton>("radioButton11").Enabled);
			}
		}

		[Fact]
		public void OneFileGoesBesideIntoAFolderOrToAPath()
		{
			using (var ui = new Ui())
			{
				// Half a second of mono 16-bit at 44100 Hz (22050 frames); at the default 48000 Hz
				// that is 22050 * 48000 / 44100 = 24000 samples, checked within ±2.
				string src = Wav.Write(ui.In("tone.wav"), 44100, 1, 16, 22050, Sine(1000, 44100, 0.5));
				string folder = Directory.CreateDirectory(ui.In("out")).FullName;
				ui["TextBox1"] = src;
				// Three output targets: an empty TextBox2 puts src + ".wav" beside the input, a
				// folder keeps the file name inside it, and a file path is used as given.
				foreach (var pair in new[] { new[] { "", src + ".wav" }, new[] { folder, Path.Combine(folder, "tone.wav") }, new[] { ui.In("named.wav"), ui.In("named.wav") } })
				{
					ui["TextBox2"] = pair[0];
					string status = ui.Run();
					// TextBox3 is never set here, so the status shows the default target rate of
					// 48000 Hz.
					Assert.Contains(src + " 44100Hz ->48000Hz ", status);
					Assert.Contains("MMACS", status);
					int rate, bits;
					double[][] x = Wav.Read(pair[1], out rate, out bits);
					Assert.Equal(new[] { 48000, 16, 1 }, new[] { rate, bits, x.Length });
					Assert.InRange(x[0].Length, 23998, 24002);
				}
			}
		}

		[Fact]
		public void ClickLandsAtItsScaledTimeInMonoAndStereo()
		{
			using (var ui = new Ui())
			{
				foreach (int channels in new[] { 1, 2 })
				{
					foreach (int[] rates in new[] { new[] { 44100, 48000 }, new[] { 48000, 44100 } })
					{
						// One-second file with clicks at n = 1000 and n = rate - 100, so after
						// 44100 to 48000 they must land near 1000 * 48000 / 44100 ≈ 1088.4 and
						// 44000 * 48000 / 44100 ≈ 47891.2.
						string src = Wav.Write(ui.In(channels + "_" + rates[0] + ".wav"), rates[0], channels, 16, rates[0], (n, c) => n == 1000 || n == rates[0] - 100 ? 0.5 : 0);
						ui["TextBox1"] = src;
						ui["TextBox3"] = rates[1].ToString();
						ui.Run();
						int rate, bits;
						double[][] x = Wav.Read(src + ".wav", out rate, out bits);
						foreach (double[] channel in x)
						{
							// Splitting at the half keeps each click in its own search range, so
							// the loud first click cannot mask the second.
							int half = channel.Length / 2;
							Assert.InRange(Wav.Peak(channel, 0, half), 1000.0 * rates[1] / rates[0] - 1, 1000.0 * rates[1] / rates[0] + 1);
							Assert.InRange(Wav.Peak(channel, half, channel.Length), (rates[0] - 100.0) * rates[1] / rates[0] - 1, (rates[0] - 100.0) * rates[1] / rates[0] + 1);
						}
					}
				}
			}
		}

		[Fact]
		public void EveryInputDepthInMonoAndStereoKeepsASine()
		{
			using (var ui = new Ui())
			{
				foreach (int channels in new[] { 1, 2 })
				{
					foreach (int depth in new[] { 8, 16, 24, 32 })
					{
						string src = Wav.Write(ui.In(channels + "_" + depth + ".wav"), 44100, channels, depth, 22050, Sine(1000, 44100, 0.5));
						ui["TextBox1"] = src;
						ui.Run();
						int rate, bits;
						double[][] x = Wav.Read(src + ".wav", out rate, out bits);
						// The output keeps the input depth and channel count for all of 8, 16, 24
						// and 32 bits; only the rate changes.
						Assert.Equal(new[] { 48000, depth, channels }, new[] { rate, bits, x.Length });
						foreach (double[] channel in x)
						{
							Assert.InRange(Wav.Level(channel, 48000, 1000), 0.49, 0.51);
						}
						// Another chunk before and after data is skipped, not heard.
						var bytes = new System.Collections.Generic.List<byte>(File.ReadAllBytes(src));
						// A LIST chunk of 8 header bytes, size 3, three payload bytes and one pad
						// byte to reach an even length: 12 bytes in all.
						byte[] list = { (byte)'L', (byte)'I', (byte)'S', (byte)'T', 3, 0, 0, 0, 7, 7, 7, 0 };
						// Offset 36 is just after the RIFF header and the 16-byte fmt chunk, so
						// the extra chunk sits before data; the second copy is appended after
						// data.
						bytes.InsertRange(36, list);
						bytes.AddRange(list);
						File.WriteAllBytes(src, bytes.ToArray());
						byte[] plain = File.ReadAllBytes(src + ".wav");
						ui.Run();
						// With the extra chunks skipped, the output must match the plain run byte
						// for byte.
						Assert.Equal(plain, File.ReadAllBytes(src + ".wav"));
					}
				}
			}
		}

		[Fact]
		public void OptionsSetDepthVolumeAndPitch()
		{
			using (var ui = new Ui())
			{
				string src = Wav.Write(ui.In("tone.wav"), 44100, 1, 16, 22050, Sine(1000, 44100, 0.25));
				ui["TextBox1"] = src;
				string[] radios = { "RadioButton1", "RadioButton2", "RadioButton3", "RadioButton4" };
				// RadioButton1 to RadioButton4 choose output depths 8, 16, 24 and 32 bits from the
				// same 16-bit input, while the 0.25 level stays.
				for (int i = 0; i < 4; i++)
				{
					ui.Check(radios[i]);
					ui.Run();
					int rate, bits;
					double[][] x = Wav.Read(src + ".wav", out rate, out bits);
					Assert.Equal(8 * (i + 1), bits);
					Assert.InRange(Wav.Level(x[0], 48000, 1000), 0.24, 0.26);
				}
				ui.Check("RadioButton2");
				// With RadioButton15 the largest sample must come out between 0.999 and 1.0,
				// whatever the 0.25 input amplitude.
				ui.Check("RadioButton15");
				ui.Run();
				double peak = 0;
				int r, b;
				foreach (double v in Wav.Read(src + ".wav", out r, out b)[0])
				{
					peak = Math.Max(peak, Math.Abs(v));
				}
				Assert.InRange(peak, 0.999, 1.0);
				// An all-zero input with that same option must still finish and stay all zeros.
				string silence = Wav.Write(ui.In("silence.wav"), 44100, 1, 16, 22050, (n, c) => 0);
				ui["TextBox1"] = silence;
				Assert.Contains("MMACS", ui.Run());
				Assert.All(Wav.Read(silence + ".wav", out r, out b)[0], v => Assert.Equal(0, v));
				ui["TextBox1"] = src;
				ui.Check("RadioButton16");
				// RadioButton16 enables TextBox8; 2.0 doubles the 0.25 tone to 0.5.
				ui["TextBox8"] = "2.0";
				ui.Run();
				Assert.InRange(Wav.Level(Wav.Read(src + ".wav", out r, out b)[0], 48000, 1000), 0.49, 0.51);
				ui["TextBox8"] = "1.0";
				// TextBox6 at 2.0 halves the length, 22050 frames to about 12000 at 48000 Hz, and
				// moves the 1000 Hz tone to 2000 Hz at the same level.
				ui["TextBox6"] = "2.0";
				ui.Run();
				double[] pitched = Wav.Read(src + ".wav", out r, out b)[0];
				Assert.Equal(48000, r);
				Assert.InRange(pitched.Length, 11998, 12002);
				Assert.InRange(Wav.Level(pitched, 48000, 2000), 0.24, 0.26);
			}
		}

		[Fact]
		public void EveryWindowAndCutoffRemovesAToneAboveTheNewNyquist()
		{
			using (var ui = new Ui())
			{
				// 96000 to 48000 Hz puts the new Nyquist at 24000 Hz; an unfiltered 30000 Hz tone
				// would fold to 48000 - 30000 = 18000 Hz, which is why the level is measured
				// there.
				string src = Wav.Write(ui.In("mix.wav"), 96000, 1, 16, 48000, (n, c) => 0.4 * Math.Sin(2 * Math.PI * 1000 * n / 96000) + 0.4 * Math.Sin(2 * Math.PI * 30000 * n / 96000));
				ui["TextBox1"] = src;
				foreach (string window in new[] { "RadioButton5", "RadioButton6", "RadioButton7", "RadioButton8", "RadioButton9", "RadioButton14" })
				{
					ui.Check(window);
					ui.Run();
					int rate, bits;
					double[] x = Wav.Read(src + ".wav", out rate, out bits)[0];
					Assert.InRange(Wav.Level(x, 48000, 1000), 0.39, 0.41);
					Assert.InRange(Wav.Level(x, 48000, 18000), 0, 0.002);
				}
				// RadioButton14, checked last in the loop, leaves TextBox7 enabled; a cutoff of
				// 0.01 is low enough that the 1000 Hz tone is removed too.
				ui["TextBox7"] = "0.01";
				ui.Run();
				int r, b;
				Assert.InRange(Wav.Level(Wav.Read(src + ".wav", out r, out b)[0], 48000, 1000), 0, 0.04);
			}
		}

		[Fact]
		public void MemoryAndTempFileGiveTheSameBytes()
		{
			using (var ui = new Ui())
			{
				string src = Wav.Write(ui.In("tone.wav"), 44100, 2, 16, 88200, Sine(1000, 44100, 0.5));
				string temp = Directory.CreateDirectory(ui.In("temp")).FullName;
				ui["TextBox1"] = src;
				// radioButton11 disables TextBox9 (see the last test); this run gives the
				// reference bytes for the radioButton10 run below.
				ui.Check("radioButton11");
				ui.Run();
				byte[] inMemory = File.ReadAllBytes(src + ".wav");
				// 230000 frames at 8000 Hz raised to 8000000 Hz would give 230000000 samples; with
				// TextBox5 at 1 the run is refused and no output appears.
				ui["TextBox1"] = Wav.Write(ui.In("long.wav"), 8000, 1, 8, 230000, (n, c) => 0);
				ui["TextBox3"] = "8000000";
				ui["TextBox5"] = "1";
				Assert.Contains("long.wavが長すぎて中間ファイルを作らないと変換できない", ui.Run());
				Assert.False(File.Exists(ui.In("long.wav.wav")));
				ui["TextBox1"] = src;
				ui["TextBox3"] = "48000";
				ui["TextBox5"] = "256";
				ui.Check("radioButton10");
				ui["TextBox9"] = temp;
				bool seen = false;
				ui.Get<Button>("Button1").PerformClick();
				// The temp file exists only while the run lasts, so seen accumulates with |=; the
				// && stops the wait only once the file was seen and Button1 is enabled again.
				ui.Pump(() => (seen |= File.Exists(Path.Combine(temp, "tempwav.wav"))) && ui.Get<Button>("Button1").Enabled, 400);
				Assert.True(seen);
				Assert.Equal(inMemory, File.ReadAllBytes(src + ".wav"));
				// The temp folder must be empty once the run ends.
				Assert.Empty(Directory.GetFiles(temp));
			}
		}

		[Fact]
		public void FolderConvertsEachGoodFileAndReportsTheBadOne()
		{
			using (var ui = new Ui())
			{
				string source = Directory.CreateDirectory(ui.In("in")).FullName;
				string target = Directory.CreateDirectory(ui.In("out")).FullName;
				Wav.Write(Path.Combine(source, "a.wav"), 44100, 1, 16, 4410, Sine(1000, 44100, 0.5));
				Wav.Write(Path.Combine(source, "b.wav"), 22050, 2, 8, 2205, Sine(1000, 22050, 0.5));
				File.WriteAllText(Path.Combine(source, "bad.wav"), "no wave");
				ui["TextBox1"] = source;
				ui["TextBox2"] = target;
				// A folder run continues past the bad file, converts the other two, and names the
				// bad one in the status.
				Assert.Contains("bad.wavが小さすぎ", ui.Run());
				string[] written = Array.ConvertAll(Directory.GetFiles(target), Path.GetFileName);
				Array.Sort(written);
				Assert.Equal(new[] { "a.wav", "b.wav" }, written);
				// With no target, each output goes beside its source as name + ".wav".
				ui["TextBox2"] = "";
				ui.Run();
				foreach (string name in new[] { "a.wav", "b.wav" })
				{
					int rate, bits;
					Wav.Read(Path.Combine(source, name + ".wav"), out rate, out bits);
					Assert.Equal(48000, rate);
				}
			}
		}

		[Fact]
		public void BadInputIsRefusedWithALineAndNoOutput()
		{
			using (var ui = new Ui())
			{
				Assert.Contains("変換元ファイルが何も入力されていません", ui.Run());
				ui["TextBox1"] = "x";
				Assert.Contains("変換元ファイルが何も入力されていません", ui.Run());
				ui["TextBox1"] = ui.In("none.wav");
				Assert.Contains("ファイルが見つかりませんでした", ui.Run());
				ui["TextBox1"] = ui.Dir;
				Assert.Contains("ファイルなし", ui.Run());
				byte[] good = File.ReadAllBytes(Wav.Write(ui.In("good"), 44100, 1, 16, 1000, Sine(1000, 44100, 0.5)));
				// Each case is a byte offset into a good header, a value, and part of the expected
				// status; offset 0 means cut the file to that many bytes.
				var cases = new[]
				{
					Tuple.Create(0, 100, "100byte以下"),
					Tuple.Create(8, (int)'X', "waveヘッダーがおかしい"),
					Tuple.Create(16, 12, "小さすぎておかしい"),
					Tuple.Create(16, 20000, "大きすぎる"),
					Tuple.Create(20, 3, "非圧縮WindowsPCM"),
					Tuple.Create(22, 3, "チャンネル数"),
					Tuple.Create(24, 20000000, "サンプリング周波数高すぎ"),
					Tuple.Create(34, 12, "8,16,24,32bit")
				};
				foreach (var bad in cases)
				{
					// Offset 16 appears twice, so the message length keeps the two file names
					// apart.
					string src = ui.In("bad" + bad.Item1 + bad.Item3.Length + ".wav");
					byte[] bytes = (byte[])good.Clone();
					if (bad.Item1 == 0)
					{
						Array.Resize(ref bytes, bad.Item2);
					}
					else
					{
						// The value's low bytes are written little-endian: 1 byte at 8, in the
						// WAVE id; 4 at 16 (fmt size) and 24 (sample rate); 2 at 20 (format tag),
						// 22 (channels) and 34 (bits per sample).
						Array.Copy(BitConverter.GetBytes(bad.Item2), 0, bytes, bad.Item1, bad.Item1 == 8 ? 1 : bad.Item1 >= 20 && bad.Item1 != 24 ? 2 : 4);
					}
					File.WriteAllBytes(src, bytes);
					ui["TextBox1"] = src;
					Assert.Contains(bad.Item3, ui.Run());
					Assert.False(File.Exists(src + ".wav"), bad.Item3);
				}
				ui["TextBox1"] = ui.In("good");
				// Checking RadioButton14 and RadioButton16 enables TextBox7 and TextBox8, so their
				// values are read and must be checked too.
				ui.Check("RadioButton14");
				ui.Check("RadioButton16");
				foreach (string name in new[] { "TextBox3", "TextBox6", "TextBox5", "TextBox7", "TextBox8" })
				{
					string number = ui[name];
					ui[name] = "1.5x";
					Assert.Contains("goodの変換設定の数値がおかしい", ui.Run());
					Assert.False(File.Exists(ui.In("good.wav")), name);
					// The old value is restored, so each case breaks only one box.
					ui[name] = number;
				}
			}
		}

		[Fact]
		public void PauseResumeAndForceStopFollowTheRun()
		{
			using (var ui = new Ui())
			{
				ui["TextBox1"] = Wav.Write(ui.In("long.wav"), 44100, 2, 16, 132300, Sine(1000, 44100, 0.5));
				ui["TextBox5"] = "4096";
				Button start = ui.Get<Button>("Button1"), pause = ui.Get<Button>("Button3"), stop = ui.Get<Button>("Button2");
				ProgressBar progress = ui.Get<ProgressBar>("progressBar1");
				start.PerformClick();
				// Pause is pressed only after progress has started moving.
				ui.Pump(() => progress.Value > 0);
				pause.PerformClick();
				Assert.Equal("再開", pause.Text);
				int paused = progress.Value;
				// An always-true condition is used here to let time pass; progress must not move
				// while paused.
				ui.Pump(() => true, 1000);
				Assert.Equal(paused, progress.Value);
				Assert.False(start.Enabled);
				pause.PerformClick();
				Assert.Equal("中断", pause.Text);
				ui.Pump(() => start.Enabled);
				Assert.Equal(100, progress.Value);
				Assert.Contains("MMACS", ui["TextBox4"]);
				// Stop is tried once while running and once while paused; both must restore the
				// start and pause buttons.
				foreach (bool pausedFirst in new[] { false, true })
				{
					progress.Value = 0;
					start.PerformClick();
					ui.Pump(() => progress.Value > 0);
					if (pausedFirst)
					{
						// Mono suspends the worker at its next safe point, so the stop comes later,
						// as a user's would.
						pause.PerformClick();
						ui.Pump(() => true, 500);
					}
					stop.PerformClick();
					Assert.Equal(new object[] { "開始", true, "中断", false }, new object[] { start.Text, start.Enabled, pause.Text, pause.Enabled });
					// The next run reopens the temp file for reading at once.
					new FileStream("tempwav.wav", FileMode.OpenOrCreate, FileAccess.Read, FileShare.ReadWrite).Dispose();
				}
				ui["TextBox5"] = "256";
				// After two forced stops, a normal run must still succeed.
				Assert.Contains("MMACS", ui.Run());
			}
		}

		[Fact]
		public void DroppedFileListSetsThePathAndOtherDataIsRefused()
		{
			using (var ui = new Ui())
			{
				// The protected OnDragEnter and OnDragDrop are called by reflection to raise the
				// drag events without a real drag.
				MethodInfo enter = typeof(Control).GetMethod("OnDragEnter", BindingFlags.NonPublic | BindingFlags.Instance);
				MethodInfo drop = typeof(Control).GetMethod("OnDragDrop", BindingFlags.NonPublic | BindingFlags.Instance);
				foreach (string name in new[] { "TextBox1", "TextBox2", "TextBox9" })
				{
					// File-list data starts at None and must become Copy; text data starts at Copy
					// and must be set to None. The dropped path need not exist.
					var files = new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { ui.Dir + name }), 0, 0, 0, DragDropEffects.All, DragDropEffects.None);
					var text = new DragEventArgs(new DataObject(DataFormats.Text, "text"), 0, 0, 0, DragDropEffects.All, DragDropEffects.Copy);
					enter.Invoke(ui.Get<TextBox>(name), new object[] { files });
					enter.Invoke(ui.Get<TextBox>(name), new object[] { text });
					drop.Invoke(ui.Get<TextBox>(name), new object[] { files });
					Assert.Equal(DragDropEffects.Copy, files.Effect);
					Assert.Equal(DragDropEffects.None, text.Effect);
					Assert.Equal(ui.Dir + name, ui[name]);
				}
			}
		}

		[Fact]
		public void StatusClearsRadiosEnableBoxesAndResizeWidens()
		{
			using (var ui = new Ui())
			{
				// Double-clicking the status box clears it.
				typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(ui.Get<TextBox>("TextBox4"), new object[] { EventArgs.Empty });
				Assert.Equal("", ui["TextBox4"]);
				// Each triple is a radio button that enables the box, a radio button that disables
				// it, and the box.
				foreach (string[] pair in new[] { new[] { "RadioButton14", "RadioButton13", "TextBox7" }, new[] { "RadioButton16", "RadioButton15", "TextBox8" }, new[] { "radioButton10", "radioButton11", "TextBox9" } })
				{
					ui.Check(pair[1]);
					Assert.False(ui.Get<TextBox>(pair[2]).Enabled);
					ui.Check(pair[0]);
					Assert.True(ui.Get<TextBox>(pair[2]).Enabled);
				}
				// After widening by 100, the path boxes must track the form width minus 127, and
				// the status box the width minus 30.
				ui.Form.Width += 100;
				Application.DoEvents();
				foreach (string name in new[] { "TextBox1", "TextBox2" })
				{
					Assert.Equal(ui.Form.Width - 127, ui.Get<TextBox>(name).Width);
				}
				Assert.Equal(ui.Form.Width - 30, ui.Get<TextBox>("TextBox4").Width);
			}
		}
	}
}
