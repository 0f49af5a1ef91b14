// Tests of Gomoku's jobs: each runs the game's own _Main and takes its steps through the window's events.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.SmallBasic.Library;
using Xunit;

public class GameTests
{
	/// <summary>
	/// Finds the game's class by name in its assembly; Get, Set and Call then reach its private
	/// static fields and methods by reflection, so a step can read or change the game's state
	/// between events.
	/// </summary>
	static readonly Type Game = Type.GetType("_SmallBasicProgram, Gomoku_480_v2");
	static Form window;
	static List<string> messages;
	static bool closedByTest;

	static Primitive Get(string name)
	{
		return (Primitive)Game.GetField(name, BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
	}

	static void Set(string name, Primitive value)
	{
		Game.GetField(name, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, value);
	}

	static void Call(string name)
	{
		Game.GetMethod(name, BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
	}

	/// <summary>
	/// The board is an array indexed by x whose items are arrays indexed by y; a cell never set
	/// comes back unset, which compares equal to 0.
	/// </summary>
	static Primitive Cell(Primitive x, Primitive y)
	{
		return Primitive.GetArrayValue(Primitive.GetArrayValue(Get("board"), x), y);
	}

	static int Stones()
	{
		// Counts the cells of the 19 by 19 grid, indices 1 to 19 on each axis, that hold anything
		// but 0.
		return Enumerable.Range(1, 19).Sum(x => Enumerable.Range(1, 19).Count(y => Cell(x, y) != 0d));
	}

	static void Raise(string handler, EventArgs e)
	{
		// Calls the window's protected OnKeyDown, OnKeyPress or OnMouseDown, which raise the
		// events the library's window has handlers on, as real input would.
		typeof(Control).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(window, new object[] { e });
	}

	static void Key(Keys key, char text = '\0')
	{
		Raise("OnKeyDown", new KeyEventArgs(key));
		// Only a key given a character also raises KeyPress, which is what sets LastText and fires
		// TextInput.
		if (text != '\0')
		{
			Raise("OnKeyPress", new KeyPressEventArgs(text));
		}
	}

	static void Click(int x, int y, MouseButtons button = MouseButtons.Left)
	{
		Raise("OnMouseDown", new MouseEventArgs(button, 1, x, y, 0));
	}

	// Lays a stone of that player on (x, y) through the game's own movexod
	static void Put(Primitive player, Primitive x, Primitive y)
	{
		Set("player", player);
		Set("x", x);
		Set("y", y);
		Call("movexod");
	}

	// Your move with Enter on (x, y); the computer answers
	static void Move(Primitive x, Primitive y)
	{
		Set("player", 1d);
		Set("x", x);
		Set("y", y);
		// A real Enter raises both KeyDown and KeyPress with '\r', so both are raised here.
		Key(Keys.Enter, '\r');
	}

	// Runs the game and takes the steps inside its event loop; a second timer closes each message box, keeping its text
	static void Play(params Action[] steps)
	{
		var queue = new Queue<Action>(steps);
		// Both timers tick on the thread of the event loop that _Main starts, and go on ticking
		// while a modal message box is open.
		var stepper = new Timer { Interval = 20 };
		var closer = new Timer { Interval = 20 };
		Exception error = null;
		messages = new List<string>();
		closedByTest = false;
		closer.Tick += (sender, e) =>
		{
			foreach (var box in Application.OpenForms.Cast<Form>().Where(form => form.Modal).ToList())
			{
				// The text is read from the box form's private msgbox_text field before the box is
				// closed, so a test can compare what was shown.
				messages.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box));
				box.Close();
			}
		};
		stepper.Tick += (sender, e) =>
		{
			// Read again on each tick, so Raise acts on the window that is open now.
			window = Application.OpenForms.Cast<Form>().FirstOrDefault();
			try
			{
				// One step per tick; once the steps run out or one has failed, the window is
				// closed so that _Main returns, and closedByTest records that the test, not the
				// game, closed it.
				if (queue.Count > 0 && error == null)
				{
					queue.Dequeue()();
				}
				else if (window != null)
				{
					closedByTest = true;
					window.Close();
				}
			}
			catch (Exception exception)
			{
				// Kept and thrown again once _Main returns, so a failed assertion fails the test
				// rather than escaping into the event loop.
				error = exception;
			}
		};
		stepper.Start();
		closer.Start();
		Call("_Main");
		stepper.Dispose();
		closer.Dispose();
		if (error != null)
		{
			throw error;
		}
	}

	[Fact]
	public void StartOpensTheWindowWithAnEmptyBoard()
	{
		Play(() =>
		{
			Assert.Equal("Gomoku", window.Text);
			Assert.Equal(new Size(640, 420), window.ClientSize);
			Assert.Equal(FormBorderStyle.FixedSingle, window.FormBorderStyle);
			Assert.Equal((Screen.PrimaryScreen.Bounds.Width - 640) / 2, window.Left);
			Assert.Equal(Color.Black.ToArgb(), window.BackColor.ToArgb());
		});
		// Read after the loop ends: cursor on the middle cell 10,10, progr and igrok at 0 and no
		// stones.
		Assert.Equal("10,10 0 0 0", $"{Get("x")},{Get("y")} {Get("progr")} {Get("igrok")} {Stones()}");
	}

	[Fact]
	public void KeysMoveTheCursorAndComeBackOnTheOtherSide()
	{
		var cells = new List<string>();
		Play(() =>
		{
			// Up and Down add or take 1 from y, Left and Right from x, and Home, PageUp, PageDown
			// and End move one cell diagonally; from 19,19 PageUp gives 20,20, which wraps to 1,1,
			// Home gives 0,2, which wraps to 19,2, End gives 18,1 and PageDown 19,0, which wraps
			// to 19,19.
			foreach (var key in new[] { Keys.Up, Keys.Home, Keys.PageUp, Keys.PageDown, Keys.End, Keys.Down, Keys.Left, Keys.Right })
			{
				Key(key);
				cells.Add($"{Get("x")},{Get("y")}");
			}
			Set("x", 19d);
			Set("y", 19d);
			foreach (var key in new[] { Keys.PageUp, Keys.Home, Keys.End, Keys.PageDown })
			{
				Key(key);
				cells.Add($"{Get("x")},{Get("y")}");
			}
		});
		Assert.Equal("10,11 9,12 10,13 11,12 10,11 10,10 9,10 10,10 1,1 19,2 18,1 19,19", string.Join(" ", cells));
	}

	[Fact]
	public void YourMoveWithEnterOrAClickIsAnsweredByTheComputer()
	{
		// Enter lays your stone on 10,10 and the click at 38,326 falls in cell 1,1; each gets an
		// answer, so four stones, with x and y left on the last answer's cell.
		Play(() => Key(Keys.Enter, '\r'), () => Click(38, 326));
		Assert.Equal(1d, Cell(10, 10));
		Assert.Equal(1d, Cell(1, 1));
		Assert.Equal(2d, Cell(Get("x"), Get("y")));
		Assert.Equal(4, Stones());
	}

	[Fact]
	public void AMoveOnATakenCellOrAClickOutsideTheGridChangesNothing()
	{
		var stones = new List<int>();
		Play(() => Key(Keys.Enter, '\r'), () =>
		{
			// After the answer the cursor is on the computer's stone, so Space tries a taken cell;
			// the three clicks fall outside the grid, and the count stays at the two stones of the
			// first move.
			Key(Keys.Space, ' ');
			Click(20, 100);
			Click(500, 200);
			Click(100, 340);
			stones.Add(Stones());
		});
		Assert.Equal(2, stones.Single());
	}

	[Fact]
	public void FiveInARowWinsAndTheScoreGoesUp()
	{
		Play(() =>
		{
			// Put lays stones with no answer; your move on 7,5 completes five from 3,5, then the
			// computer's four at 3 to 6 on row 5 are laid and it answers your move on 10,10 with
			// its fifth.
			for (var x = 3; x <= 6; x++)
			{
				Put(1d, x, 5d);
			}
			Move(7d, 5d);
		}, () =>
		{
			for (var x = 3; x <= 6; x++)
			{
				Put(2d, x, 5d);
			}
			Move(10d, 10d);
		});
		Assert.Equal(new[] { "Congratulations, You won!\r", "I won!\r" }, messages);
		// One win each, so progr and igrok are both 1, and the board is left empty with the cursor
		// back on 10,10.
		Assert.Equal("1 1 0 10,10", $"{Get("progr")} {Get("igrok")} {Stones()} {Get("x")},{Get("y")}");
	}

	[Fact]
	public void FiveWinInEachDirectionAtTheEdgesAndFourDoNot()
	{
		var results = new List<string>();
		Play(() =>
		{
			// Each line is start x, start y, step x, step y: row 1 from 15, column 1 from 15, the
			// diagonal up to 19,19 and the one from 5,1 to 1,5; gameend reads 0 after four stones
			// and -1 after the fifth.
			foreach (var line in new[] { new[] { 15, 1, 1, 0 }, new[] { 1, 15, 0, 1 }, new[] { 15, 15, 1, 1 }, new[] { 5, 1, -1, 1 } })
			{
				Call("newgame");
				for (var i = 0; i < 4; i++)
				{
					Put(1d, line[0] + i * line[2], line[1] + i * line[3]);
				}
				var four = Get("gameend");
				Put(1d, line[0] + 4 * line[2], line[1] + 4 * line[3]);
				results.Add($"{four}/{Get("gameend")}");
			}
		});
		Assert.Equal("0/-1 0/-1 0/-1 0/-1", string.Join(" ", results));
	}

	[Fact]
	public void TheComputerTakesTheCellOfYourFive()
	{
		Play(() =>
		{
			for (var x = 1; x <= 3; x++)
			{
				Put(1d, x, 5d);
			}
			// Your four at 1 to 4 on row 5 can become five only through 5,5, as x 0 is off the
			// board, so that is where the answer must go.
			Move(4d, 5d);
		});
		Assert.Equal(2d, Cell(5, 5));
	}

	[Fact]
	public void AfterManyOfYourWinsTheComputerWeighsItsOwnChancesMore()
	{
		Play(() =>
		{
			// With igrok at 30 the computer holds three on row 1 and you three on row 19 once
			// 12,19 is played, and its answer is expected on row 1.
			Set("igrok", 30d);
			Call("newgame");
			for (var x = 10; x <= 12; x++)
			{
				Put(2d, x, 1d);
			}
			Put(1d, 10d, 19d);
			Put(1d, 11d, 19d);
			Put(1d, 13d, 16d);
			Put(1d, 13d, 17d);
			Move(12d, 19d);
		});
		Assert.Equal(1d, Get("y"));
	}

	[Fact]
	public void NoLineLeftIsATie()
	{
		Play(() =>
		{
			// With totlin at 0 the next move ends in a tie, and the board is emptied after it.
			Set("totlin", 0d);
			Key(Keys.Enter, '\r');
		});
		Assert.Equal(new[] { "Tie game!\r" }, messages);
		Assert.Equal(0, Stones());
	}

	[Fact]
	public void AutoplayPlaysBothSidesUntilOneWins()
	{
		Play(() => Key(Keys.A), () => Key(Keys.A));
		Assert.Equal(2, messages.Count(message => message == "I won!\r" || message == "Tie game!\r"));
		Assert.Equal(messages.Count(message => message == "I won!\r"), Get("progr"));
	}

	[Fact]
	public void BossShrinksTheWindowEnterBringsItBackSpaceEnds()
	{
		var sizes = new List<Size>();
		var stones = -1;
		// After the two right clicks the window is 10 pixels high; Enter brings back the 640 by
		// 420 client area with an empty board, and Space ends the game, which closes its own
		// window as closedByTest stays false.
		Play(() => Click(100, 100, MouseButtons.Right), () =>
		{
			Click(5, 5, MouseButtons.Right);
			sizes.Add(window.ClientSize);
			Key(Keys.Enter, '\r');
			sizes.Add(window.ClientSize);
			stones = Stones();
			Key(Keys.B);
		}, () => Key(Keys.Space, ' '));
		Assert.Equal(10, sizes[0].Height);
		Assert.Equal(new Size(640, 420), sizes[1]);
		Assert.Equal(0, stones);
		Assert.Equal(2, messages.Count);
		Assert.False(closedByTest);
	}

	[Fact]
	public void QuitShowsTheCreditsAndEnds()
	{
		// Q shows a single message, the credits, and the game then closes its own window.
		Play(() => Key(Keys.Q));
		Assert.StartsWith("Designed by Example Games Inc., 1985", messages.Single());
		Assert.False(closedByTest);
	}
}
