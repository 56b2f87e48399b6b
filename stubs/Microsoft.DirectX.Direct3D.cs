// Stand-in for Managed DirectX Direct3D (Windows-only, not available here): a renderer painting through GDI+
// onto the main window. Only the members this program calls. The Device finds its window by
// Control.FromHandle on the handle given to its constructor and keeps an offscreen back buffer
// (BackBufferWidth x BackBufferHeight, or the client size when those are 0). Clear fills it, a
// Sprite queues its Draw2D calls between Begin and End and paints them into it at End, Font.DrawText
// paints text into it, and Present copies it (stretched to the client area) onto the window.
// A Texture holds a System.Drawing.Bitmap; like the D3DX loader's default it reports the next
// power-of-two size as its surface size, and source rectangles are taken in that texture space.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace Microsoft.DirectX.Direct3D
{
	public class Device : IDisposable
	{
		Control window;
		PresentParameters pp;
		internal Bitmap back;
		internal Graphics back_g;

		public Device(int adapter, DeviceType deviceType, IntPtr renderWindowHandle, CreateFlags behaviorFlags, params PresentParameters[] presentationParameters)
		{
			window = Control.FromHandle(renderWindowHandle);
			pp = presentationParameters[0];
			MakeBackBuffer();
		}

		void MakeBackBuffer()
		{
			int w = pp.BackBufferWidth, h = pp.BackBufferHeight;
			if ((w <= 0 || h <= 0) && window != null) { w = window.ClientSize.Width; h = window.ClientSize.Height; }
			if (w <= 0 || h <= 0) { w = 1280; h = 720; }
			if (back != null && back.Width == w && back.Height == h) return;
			if (back_g != null) back_g.Dispose();
			if (back != null) back.Dispose();
			back = new Bitmap(w, h, PixelFormat.Format32bppPArgb);
			back_g = Graphics.FromImage(back);
			back_g.Clear(Color.Black);
		}

		public void Clear(ClearFlags flags, Color color, float zdepth, int stencil)
		{
			if ((flags & ClearFlags.Target) != 0) back_g.Clear(Color.FromArgb(255, color));
		}

		public void BeginScene() { }

		public void EndScene() { }

		public void Present()
		{
			AudioVideoPlayback.Audio.CheckEnding();
			if (window == null || window.IsDisposed || !window.IsHandleCreated) return;
			// Full screen (pp.Windowed false) covers the display from its top-left corner, as the
			// exclusive mode does.
			if (!pp.Windowed && window is Form && window.Location != Point.Empty) window.Location = Point.Empty;
			Size cs = window.ClientSize;
			if (cs.Width <= 0 || cs.Height <= 0) return;
			using (Graphics g = window.CreateGraphics())
			{
				if (cs.Width == back.Width && cs.Height == back.Height) g.DrawImageUnscaled(back, 0, 0);
				else g.DrawImage(back, new Rectangle(0, 0, cs.Width, cs.Height));
			}
		}

		public void Reset(params PresentParameters[] presentationParameters)
		{
			pp = presentationParameters[0];
			MakeBackBuffer();
		}

		// The stand-in is never lost: it always reports success with result 0.
		public bool CheckCooperativeLevel(out int result)
		{
			result = 0;
			return true;
		}

		public void Dispose()
		{
			if (back_g != null) back_g.Dispose();
			if (back != null) back.Dispose();
			back_g = null;
			back = null;
		}
	}

	public class PresentParameters
	{
		public bool Windowed;
		public SwapEffect SwapEffect;
		public MultiSampleType MultiSample;
		public bool EnableAutoDepthStencil;
		public DepthFormat AutoDepthStencilFormat;
		public int FullScreenRefreshRateInHz;
		public int BackBufferCount;
		public int BackBufferWidth;
		public int BackBufferHeight;
		public Format BackBufferFormat;
	}

	public class Sprite : IDisposable
	{
		class Item
		{
			public Texture tex;
			public RectangleF src;
			public PointF[] dst;
			public Color col;
		}

		Device device;
		List<Item> queue = new List<Item>();

		public Sprite(Device device)
		{
			this.device = device;
		}

		public void Begin(SpriteFlags flags)
		{
			queue.Clear();
		}

		// srcRectangle is in texture space (Rectangle.Empty for the whole texture). The sprite is
		// scaled to destinationSize (a negative size mirrors it about position), turned by
		// rotationAngle (radians) about rotationCenter, and tinted by color's RGB and alpha.
		public void Draw2D(Texture srcTexture, Rectangle srcRectangle, SizeF destinationSize, PointF rotationCenter, float rotationAngle, PointF position, Color color)
		{
			if (srcTexture == null || srcTexture.Disposed || srcTexture.blank) return;
			if (destinationSize.Width == 0 || destinationSize.Height == 0 || color.A == 0) return;
			Item it = new Item();
			it.tex = srcTexture;
			float sx = (float)srcTexture.image.Width / srcTexture.width;
			float sy = (float)srcTexture.image.Height / srcTexture.height;
			if (srcRectangle.IsEmpty) it.src = new RectangleF(0, 0, srcTexture.image.Width, srcTexture.image.Height);
			else it.src = new RectangleF(srcRectangle.X * sx, srcRectangle.Y * sy, srcRectangle.Width * sx, srcRectangle.Height * sy);
			PointF[] p = new PointF[] {
				new PointF(0, 0), new PointF(destinationSize.Width, 0), new PointF(0, destinationSize.Height) };
			double cos = Math.Cos(rotationAngle), sin = Math.Sin(rotationAngle);
			for (int i = 0; i < 3; i++)
			{
				float x = p[i].X - rotationCenter.X, y = p[i].Y - rotationCenter.Y;
				p[i] = new PointF((float)(x * cos - y * sin) + rotationCenter.X + position.X,
				                  (float)(x * sin + y * cos) + rotationCenter.Y + position.Y);
			}
			it.dst = p;
			it.col = color;
			queue.Add(it);
		}

		public void End()
		{
			Graphics g = device.back_g;
			foreach (Item it in queue)
			{
				if (it.tex.Disposed || g == null) continue;
				try
				{
					using (ImageAttributes ia = new ImageAttributes())
					{
						ia.SetWrapMode(WrapMode.TileFlipXY);
						if (it.col.ToArgb() != -1)
						{
							ColorMatrix cm = new ColorMatrix();
							cm.Matrix00 = it.col.R / 255f;
							cm.Matrix11 = it.col.G / 255f;
							cm.Matrix22 = it.col.B / 255f;
							cm.Matrix33 = it.col.A / 255f;
							ia.SetColorMatrix(cm);
						}
						g.DrawImage(it.tex.image, it.dst, it.src, GraphicsUnit.Pixel, ia);
					}
				}
				catch
				{
				}
			}
			queue.Clear();
		}

		public void Dispose()
		{
			queue.Clear();
		}
	}

	public class Texture : IDisposable
	{
		internal Bitmap image;
		internal int width;
		internal int height;
		bool disposed;

		internal Texture(Image img)
		{
			image = new Bitmap(img.Width, img.Height, PixelFormat.Format32bppPArgb);
			using (Graphics g = Graphics.FromImage(image))
			{
				g.DrawImage(img, new Rectangle(0, 0, img.Width, img.Height));
			}
			blank = IsBlank(image);
			width = 2;
			while (width < img.Width) width *= 2;
			height = 2;
			while (height < img.Height) height *= 2;
		}

		// A texture with no pixel of non-zero alpha draws nothing, so sprites skip it.
		internal bool blank;

		static bool IsBlank(Bitmap bmp)
		{
			BitmapData d = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
			try
			{
				int[] row = new int[bmp.Width];
				for (int y = 0; y < bmp.Height; y++)
				{
					System.Runtime.InteropServices.Marshal.Copy(d.Scan0 + y * d.Stride, row, 0, row.Length);
					foreach (int px in row) if ((px >> 24) != 0) return false;
				}
				return true;
			}
			finally
			{
				bmp.UnlockBits(d);
			}
		}

		public bool Disposed
		{
			get { return disposed; }
		}

		public Surface GetSurfaceLevel(int level)
		{
			return new Surface(width >> level, height >> level);
		}

		public void Dispose()
		{
			if (disposed) return;
			disposed = true;
			image.Dispose();
		}
	}

	public class TextureLoader
	{
		public static Texture FromFile(Device device, string srcFile)
		{
			using (Image img = Image.FromFile(srcFile))
			{
				return new Texture(img);
			}
		}

		public static Texture FromStream(Device device, Stream stream)
		{
			using (Image img = Image.FromStream(stream))
			{
				return new Texture(img);
			}
		}
	}

	public class Surface
	{
		SurfaceDescription dsc;

		internal Surface(int w, int h)
		{
			dsc.Width = w;
			dsc.Height = h;
		}

		public SurfaceDescription Description
		{
			get { return dsc; }
		}

		// Holds no device reference here, so there is nothing to release.
		public void Dispose()
		{
		}
	}

	public struct SurfaceDescription
	{
		public int Width;
		public int Height;
	}

	// Text is drawn with a System.Drawing.Font of FaceName, Height pixels high (bold at Weight >=
	// Bold); an unknown face falls back to the system's default font.
	public class Font : IDisposable
	{
		Device device;
		System.Drawing.Font gdi;

		public Font(Device device, FontDescription description)
		{
			this.device = device;
			FontStyle st = FontStyle.Regular;
			if (description.Weight >= FontWeight.Bold) st |= FontStyle.Bold;
			float h = Math.Max(1, Math.Abs(description.Height));
			gdi = new System.Drawing.Font(description.FaceName ?? "", h, st, GraphicsUnit.Pixel);
		}

		// Draws at once into the back buffer with the top-left at (x, y); sprite is unused.
		public int DrawText(Sprite sprite, string text, int x, int y, Color color)
		{
			Graphics g = device.back_g;
			if (g == null || string.IsNullOrEmpty(text) || color.A == 0) return 0;
			using (SolidBrush b = new SolidBrush(color))
			{
				g.DrawString(text, gdi, b, x, y, StringFormat.GenericTypographic);
			}
			return gdi.Height;
		}

		public void Dispose()
		{
			gdi.Dispose();
		}
	}

	public struct FontDescription
	{
		public int Height;
		public FontWeight Weight;
		public string FaceName;
		public CharacterSet CharSet;
	}

	public enum FontWeight { Normal = 400, Bold = 700 }

	public enum CharacterSet { Default = 1, ShiftJIS = 128, GB2312 = 134 }

	// Adapter 0 offers 1280 x 720, 1024 x 768 and 1024 x 576, each at 60 Hz.
	public class Manager
	{
		static List<AdapterInformation> adapters;

		public static List<AdapterInformation> Adapters
		{
			get
			{
				if (adapters == null)
				{
					adapters = new List<AdapterInformation>();
					adapters.Add(new AdapterInformation());
				}
				return adapters;
			}
		}
	}

	public class AdapterInformation
	{
		public DisplayMode[] SupportedDisplayModes
		{
			get
			{
				return new DisplayMode[] {
					new DisplayMode(1280, 720), new DisplayMode(1024, 768), new DisplayMode(1024, 576) };
			}
		}
	}

	public struct DisplayMode
	{
		public int Width;
		public int Height;
		public int RefreshRate;
		public Format Format;

		internal DisplayMode(int w, int h)
		{
			Width = w;
			Height = h;
			RefreshRate = 60;
			Format = Format.X8R8G8B8;
		}
	}

	public enum Format { Unknown = 0, X8R8G8B8 = 22 }
	public enum SwapEffect { Discard = 1 }
	public enum MultiSampleType { None = 0 }
	public enum DepthFormat { D16 = 80 }
	public enum DeviceType { Hardware = 1, Reference = 2 }
	public enum CreateFlags { SoftwareVertexProcessing = 32, HardwareVertexProcessing = 64 }
	public enum ResultCode { DeviceLost = -2005530520, DeviceNotReset = -2005530519 }
	[Flags]
	public enum ClearFlags { Target = 1, ZBuffer = 2 }
	[Flags]
	public enum SpriteFlags { AlphaBlend = 16 }
}
