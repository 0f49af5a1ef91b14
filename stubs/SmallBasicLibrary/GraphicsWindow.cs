// Stand-in for Microsoft Small Basic's graphics window and the other library members that Gomoku calls,
// on Windows Forms: what is drawn stays on a bitmap that the window shows, with the shapes over it.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.SmallBasic.Library
{
	public delegate void SmallBasicCallback();

	sealed class Shape
	{
		public RectangleF Bounds;
		public Color Pen;
		public Color Brush;
	}

	sealed class GraphicsForm : Form
	{
		public readonly Bitmap Bitmap = new Bitmap(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height);

		public GraphicsForm()
		{
			DoubleBuffered = true;
			StartPosition = FormStartPosition.Manual;
		}

		// Arrow keys, Home, End, PageUp, PageDown and Enter go to KeyDown, not to the form's navigation
		protected override bool IsInputKey(Keys keyData)
		{
			return true;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			e.Graphics.DrawImage(Bitmap, 0, 0);
			foreach (var shape in GraphicsWindow.Shapes.Values)
			{
				e.Graphics.FillEllipse(new SolidBrush(shape.Brush), shape.Bounds);
				e.Graphics.DrawEllipse(new Pen(shape.Pen), shape.Bounds);
			}
		}
	}

	public static class GraphicsWindow
	{
		static GraphicsForm window;
		static Graphics graphics;
		static readonly Font font = new Font(FontFamily.GenericSansSerif, 12f, GraphicsUnit.Pixel);
		internal static readonly Dictionary<string, Shape> Shapes = new Dictionary<string, Shape>();

		public static event SmallBasicCallback KeyDown;
		public static event SmallBasicCallback MouseDown;
		public static event SmallBasicCallback TextInput;

		public static Primitive LastKey { get; private set; }
		public static Primitive LastText { get; private set; }
		public static Primitive MouseX { get; private set; }
		public static Primitive MouseY { get; private set; }
		public static Primitive PenColor { get; set; }
		public static Primitive BrushColor { get; set; }

		internal static GraphicsForm Window
		{
			get
			{
				if (window == null || window.IsDisposed)
				{
					// A new window starts with none of the handlers of one that was closed
					window = new GraphicsForm();
					KeyDown = MouseDown = TextInput = null;
					graphics = Graphics.FromImage(window.Bitmap);
					window.KeyDown += (sender, e) =>
					{
						LastKey = e.KeyCode == Keys.Enter ? "Return" : e.KeyCode == Keys.PageDown ? "Next" : e.KeyCode.ToString();
						KeyDown?.Invoke();
					};
					window.KeyPress += (sender, e) =>
					{
						LastText = e.KeyChar.ToString();
						TextInput?.Invoke();
					};
					window.MouseDown += (sender, e) =>
					{
						MouseX = e.X;
						MouseY = e.Y;
						Mouse.IsLeftButtonDown = e.Button == MouseButtons.Left;
						MouseDown?.Invoke();
					};
				}
				return window;
			}
		}

		public static Primitive Title
		{
			set { Window.Text = value.ToString(); }
		}

		public static Primitive Width
		{
			get { return Window.ClientSize.Width; }
			set { Window.ClientSize = new Size((int)value.ToSingle(), Window.ClientSize.Height); }
		}

		public static Primitive Height
		{
			get { return Window.ClientSize.Height; }
			set { Window.ClientSize = new Size(Window.ClientSize.Width, (int)value.ToSingle()); }
		}

		public static Primitive Left
		{
			set { Window.Left = (int)value.ToSingle(); }
		}

		public static Primitive Top
		{
			set { Window.Top = (int)value.ToSingle(); }
		}

		public static Primitive CanResize
		{
			set
			{
				Window.FormBorderStyle = value == 0d ? FormBorderStyle.FixedSingle : FormBorderStyle.Sizable;
				Window.MaximizeBox = value != 0d;
			}
		}

		public static Primitive BackgroundColor
		{
			set { Window.BackColor = ToColor(value); }
		}

		internal static Color ToColor(Primitive color)
		{
			return ColorTranslator.FromHtml(color.ToString());
		}

		public static Primitive GetColorFromRGB(Primitive red, Primitive green, Primitive blue)
		{
			return string.Format("#{0:X2}{1:X2}{2:X2}", Part(red), Part(green), Part(blue));
		}

		static int Part(Primitive part)
		{
			return System.Math.Min(255, System.Math.Max(0, (int)part.ToSingle()));
		}

		public static void Clear()
		{
			Shapes.Clear();
			Window.Invalidate();
			graphics.Clear(Color.Transparent);
		}

		static Pen Pen
		{
			get { return new Pen(ToColor(PenColor)); }
		}

		static Brush Brush
		{
			get { return new SolidBrush(ToColor(BrushColor)); }
		}

		public static void DrawLine(Primitive x1, Primitive y1, Primitive x2, Primitive y2)
		{
			Window.Invalidate();
			graphics.DrawLine(Pen, x1.ToSingle(), y1.ToSingle(), x2.ToSingle(), y2.ToSingle());
		}

		public static void DrawEllipse(Primitive x, Primitive y, Primitive width, Primitive height)
		{
			Window.Invalidate();
			graphics.DrawEllipse(Pen, x.ToSingle(), y.ToSingle(), width.ToSingle(), height.ToSingle());
		}

		public static void DrawRectangle(Primitive x, Primitive y, Primitive width, Primitive height)
		{
			Window.Invalidate();
			graphics.DrawRectangle(Pen, x.ToSingle(), y.ToSingle(), width.ToSingle(), height.ToSingle());
		}

		public static void FillRectangle(Primitive x, Primitive y, Primitive width, Primitive height)
		{
			Window.Invalidate();
			graphics.FillRectangle(Brush, x.ToSingle(), y.ToSingle(), width.ToSingle(), height.ToSingle());
		}

		public static void DrawText(Primitive x, Primitive y, Primitive text)
		{
			Window.Invalidate();
			var lines = text.ToString().Split('\r');
			for (var line = 0; line < lines.Length; line++)
			{
				graphics.DrawString(lines[line], font, Brush, x.ToSingle(), y.ToSingle() + line * font.GetHeight());
			}
		}

		// A modal message box: the program waits until it is closed
		public static void ShowMessage(Primitive text, Primitive title)
		{
			MessageBox.Show(Window, text.ToString(), title.ToString());
			Window.Focus();
		}
	}

	public static class Shapes
	{
		public static Primitive AddEllipse(Primitive width, Primitive height)
		{
			var name = "Ellipse" + (GraphicsWindow.Shapes.Count + 1);
			GraphicsWindow.Shapes[name] = new Shape
			{
				Bounds = new RectangleF(0f, 0f, width.ToSingle(), height.ToSingle()),
				Pen = GraphicsWindow.ToColor(GraphicsWindow.PenColor),
				Brush = GraphicsWindow.ToColor(GraphicsWindow.BrushColor)
			};
			GraphicsWindow.Window.Invalidate();
			return name;
		}
	}

	// Acts on a shape by its name; a name that is not there, as after Clear, is passed over
	public static class Controls
	{
		public static void SetSize(Primitive name, Primitive width, Primitive height)
		{
			Shape shape;
			if (GraphicsWindow.Shapes.TryGetValue(name.ToString(), out shape))
			{
				shape.Bounds.Size = new SizeF(width.ToSingle(), height.ToSingle());
				GraphicsWindow.Window.Invalidate();
			}
		}

		public static void Move(Primitive name, Primitive left, Primitive top)
		{
			Shape shape;
			if (GraphicsWindow.Shapes.TryGetValue(name.ToString(), out shape))
			{
				shape.Bounds.Location = new PointF(left.ToSingle(), top.ToSingle());
				GraphicsWindow.Window.Invalidate();
			}
		}
	}

	public static class Desktop
	{
		public static Primitive Width
		{
			get { return Screen.PrimaryScreen.Bounds.Width; }
		}

		public static Primitive Height
		{
			get { return Screen.PrimaryScreen.Bounds.Height; }
		}
	}

	public static class Mouse
	{
		/// <summary>
		/// Set only when a mouse button goes down in the window and never cleared on release in
		/// this stub, unlike Small Basic, where it tells whether the left button is pressed now.
		/// </summary>
		public static bool IsLeftButtonDown { get; internal set; }
	}

	public static class Text
	{
		public static Primitive GetCharacter(Primitive code)
		{
			return ((char)code.ToNumber()).ToString();
		}

		public static Primitive GetCharacterCode(Primitive text)
		{
			var characters = text.ToString();
			return characters.Length > 0 ? characters[0] : 0d;
		}
	}

	public static class Math
	{
		static readonly System.Random random = new System.Random();

		public static Primitive Floor(Primitive number)
		{
			return System.Math.Floor(number.ToNumber());
		}

		public static Primitive GetRandomNumber(Primitive maxNumber)
		{
			return random.Next(1, (int)maxNumber.ToNumber() + 1);
		}
	}

	public static class Program
	{
		// Closes the window, so that EndProgram returns and the program ends
		public static void End()
		{
			GraphicsWindow.Window.Close();
		}
	}

	public static class TextWindow
	{
		// Gomoku never shows the text window, so there is nothing to wait for
		public static void PauseIfVisible()
		{
		}
	}
}

namespace Microsoft.SmallBasic.Library.Internal
{
	using System.Windows.Forms;

	public static class SmallBasicApplication
	{
		public static void BeginProgram()
		{
		}

		// Handles the window's events until it is closed
		public static void EndProgram()
		{
			Application.Run(GraphicsWindow.Window);
		}
	}
}
