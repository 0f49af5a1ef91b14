/*
 * Plays Gomoku on a 19 by 19 board in a Small Basic graphics window, either a human against the
 * computer or the computer against itself. Key, mouse and text-input events set kod and call
 * anakey, which either moves the cursor kept in x and y or places a stone through movexod; prgmak
 * then picks and plays the computer's reply. movexod keeps the shared scoring state current: linp
 * counts each side's stones in every five-cell line, value sums each cell's worth for each side,
 * and totlin tracks when no line can still be won. newgame clears that state and runs from inicial
 * before any move, and flag pauses input while boss has hidden the window.
 */
using Microsoft.SmallBasic.Library;
using Microsoft.SmallBasic.Library.Internal;
using static Microsoft.SmallBasic.Library.Primitive;

sealed class _SmallBasicProgram
{
	static Primitive kla;
	static Primitive mousex;
	static Primitive sim;
	static Primitive vkps;
	static Primitive prav;
	static Primitive verx;
	static Primitive kurs;
	/// <summary>
	/// Command code shared by the input handlers and anakey: 13 or 32 place a stone, 65, 66 and 81
	/// run autoplay, boss and konec, eight other letter codes move the cursor, and 0 only redraws
	/// the cursor.
	/// </summary>
	static Primitive kod;
	/// <summary>
	/// board[x][y] is 0 for empty, or 1 or 2 for the side whose stone is there; x runs 1 to 19 left
	/// to right and y runs 1 to 19 bottom to top.
	/// </summary>
	static Primitive board;
	static Primitive x;
	static Primitive y;
	/// <summary>
	/// Set to -1 by movexod when a five is made and by prgmak on a tie; autoplay stops when it is
	/// nonzero.
	/// </summary>
	static Primitive gameend;
	static Primitive igrok;
	static Primitive s;
	static Primitive sbx;
	static Primitive sby;
	static Primitive xt;
	static Primitive xbeg;
	static Primitive xx;
	static Primitive yt;
	static Primitive ybeg;
	static Primitive yy;
	static Primitive xw;
	static Primitive yw;
	static Primitive col;
	static Primitive igt;
	static Primitive rad;
	static Primitive xd;
	static Primitive yd;
	static Primitive progr;
	static Primitive weight;
	static Primitive winline;
	static Primitive oppon;
	static Primitive player;
	static Primitive t;
	static Primitive k;
	static Primitive znak;
	static Primitive x1;
	static Primitive y1;
	static Primitive fits;
	static Primitive num;
	/// <summary>
	/// linp[t][x1][y1][side] counts that side's stones in the five cells starting at x1, y1 in
	/// direction t: 0 horizontal, 1 rising diagonal, 2 vertical, 3 diagonal toward lower x.
	/// </summary>
	static Primitive linp;
	static Primitive totlin;
	static Primitive lip;
	static Primitive lio;
	static Primitive l;
	static Primitive x11;
	static Primitive y11;
	/// <summary>
	/// value[x][y][side] is the sum, over the lines through that cell that are still open to that
	/// side, of what one more stone of that side would add to the line's weight.
	/// </summary>
	static Primitive value;
	static Primitive dx;
	static Primitive dy;
	static Primitive i;
	static Primitive xn1;
	static Primitive yn1;
	static Primitive xn2;
	static Primitive yn2;
	static Primitive j;
	static Primitive c;
	static Primitive d;
	/// <summary>
	/// Nonzero while boss has hidden the window; the key and mouse handlers do nothing then.
	/// </summary>
	static Primitive flag;
	static Primitive atfac;
	static Primitive max;
	static Primitive valu;
	static Primitive wir;
	static Primitive vys;
	static Primitive mousey;

	static void Main()
	{
		_Main();
	}

	static void _Main()
	{
		SmallBasicApplication.BeginProgram();
		GraphicsWindow.Title = "Gomoku";
		GraphicsWindow.Width = 640d;
		GraphicsWindow.Height = 420d;
		GraphicsWindow.CanResize = 0d;
		GraphicsWindow.Left = (Desktop.Width - GraphicsWindow.Width) / 2d;
		GraphicsWindow.Top = (Desktop.Height - GraphicsWindow.Height) / 2d;
		GraphicsWindow.Clear();
		GraphicsWindow.KeyDown += onkeydown;
		GraphicsWindow.MouseDown += onmousedown;
		GraphicsWindow.TextInput += ontextread;
		vkps = Text.GetCharacter(13d);
		prav = 380d;
		verx = 12d;
		GraphicsWindow.BackgroundColor = "Black";
		GraphicsWindow.PenColor = GraphicsWindow.GetColorFromRGB(153d, 153d, 153d);
		GraphicsWindow.BrushColor = GraphicsWindow.GetColorFromRGB(153d, 153d, 153d);
		kurs = Shapes.AddEllipse(16d, 16d);
		inicial();
		TextWindow.PauseIfVisible();
		SmallBasicApplication.EndProgram();
	}

	/// <summary>
	/// Turns the key name into kod: Return and Space get 13 and 32, and any other name gets the
	/// code Text.GetCharacterCode returns for it.
	/// </summary>
	private static void onkeydown()
	{
		kla = GraphicsWindow.LastKey;
		if (kla == "Return")
		{
			kod = 13d;
		}
		else
		{
			if (kla == "Space")
			{
				kod = 32d;
			}
			else
			{
				kod = Text.GetCharacterCode(kla);
			}
		}
		if (flag == 0d)
		{
			anakey();
		}
	}

	/// <summary>
	/// Any press without the left button counts as B. Clicks outside cells 1 to 19 leave kod at 0,
	/// so anakey only redraws the cursor.
	/// </summary>
	private static void onmousedown()
	{
		mousex = GraphicsWindow.MouseX;
		mousey = GraphicsWindow.MouseY;
		kod = 0d;
		if (Mouse.IsLeftButtonDown)
		{
			// Example: a click at (100, 50) gives xw = floor(70 / 16) + 1 = 5 and yw = 19 -
			// floor(20 / 16) = 18, because y counts up from the bottom row.
			yw = 19d - Math.Floor((mousey - ybeg) / sby);
			xw = Math.Floor((mousex - xbeg) / sbx) + 1d;
			if (xw > 0d)
			{
				if (xw < 20d)
				{
					if (yw > 0d)
					{
						if (yw < 20d)
						{
							x = xw;
							y = yw;
							kod = 13d;
						}
					}
				}
			}
		}
		else
		{
			kod = 66d;
		}
		if (flag == 0d)
		{
			anakey();
		}
	}

	/// <summary>
	/// Only acts after boss. Enter restores the saved window size and clears flag so the other
	/// handlers work again, and Space ends the program.
	/// </summary>
	private static void ontextread()
	{
		if (flag != 0d)
		{
			sim = GraphicsWindow.LastText;
			kod = Text.GetCharacterCode(sim);
			if (kod == 13d)
			{
				flag = 0d;
				GraphicsWindow.Width = wir;
				GraphicsWindow.Height = vys;
			}
			else
			{
				if (kod == 32d)
				{
					Program.End();
				}
			}
		}
	}

	/// <summary>
	/// Placing a stone on an empty cell plays the human's move, then either scores the win and
	/// restarts or lets prgmak answer at once; an occupied cell is ignored. Codes 85, 68, 76 and 82
	/// step the cursor up, down, left and right; 72, 78, 80 and 69 step it diagonally.
	/// </summary>
	private static void anakey()
	{
		if (kod == 13d || kod == 32d)
		{
			if (GetArrayValue(GetArrayValue(board, x), y) == 0d)
			{
				movexod();
				if (gameend != 0d)
				{
					igrok += 1d;
					s = "Congratulations, You won!" + vkps;
					GraphicsWindow.ShowMessage(s, "");
					newgame();
				}
				else
				{
					prgmak();
				}
			}
		}
		else
		{
			if (kod == 65d)
			{
				autoplay();
			}
			else
			{
				if (kod == 66d)
				{
					boss();
				}
				else
				{
					if (kod == 81d)
					{
						konec();
					}
					else
					{
						if (kod == 85d)
						{
							y += 1d;
						}
						else
						{
							if (kod == 68d)
							{
								y -= 1d;
							}
							else
							{
								if (kod == 76d)
								{
									x -= 1d;
								}
								else
								{
									if (kod == 82d)
									{
										x += 1d;
									}
									else
									{
										if (kod == 72d)
										{
											x -= 1d;
											y += 1d;
										}
										else
										{
											if (kod == 78d)
											{
												x += 1d;
												y -= 1d;
											}
											else
											{
												if (kod == 80d)
												{
													x += 1d;
													y += 1d;
												}
												else
												{
													if (kod == 69d)
													{
														x -= 1d;
														y -= 1d;
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
		// The cursor wraps around the edges, so stepping left from column 1 lands on column 19;
		// this keeps x and y in 1 to 19 for the next board lookup.
		if (x < 1d)
		{
			x = 19d;
		}
		else
		{
			if (x > 19d)
			{
				x = 1d;
			}
		}
		if (y < 1d)
		{
			y = 19d;
		}
		else
		{
			if (y > 19d)
			{
				y = 1d;
			}
		}
		// The pixel formula does not use xbeg or ybeg. With the values 30 and 16 from inicial, it
		// puts the 15-pixel cursor one pixel inside cell x, y: x = 10 gives a left edge of 175,
		// against the cell's 174.
		Controls.Move(kurs, (x + 1d) * sbx - 1d, (21d - y) * sby - 1d);
	}

	private static void autoplay()
	{
		// This reset is needed because newgame does not clear gameend, so a value left over from
		// the last finished game would end the loop at once.
		gameend = 0d;
		// prgmak plays both sides in turn. A five or a tie sets gameend and starts a new game, so
		// one game is played, and a win by either side adds to progr.
		while (true)
		{
			if (gameend != 0d)
			{
				break;
			}
			prgmak();
		}
	}

	/// <summary>
	/// Draws the mark for side igt in cell xx, yy with pen col: an X for 1, a circle for 2, nothing
	/// for 0. For example, xx = 1, yy = 19 gives the centre (38, 38), and xw and yw become the
	/// half-size 5 for 16-pixel cells.
	/// </summary>
	private static void dramov()
	{
		xt = (xbeg + xx * sbx) - (sbx / 2d);
		yt = (ybeg + (20d - yy) * sby) - (sby / 2d);
		xw = (sbx / 2d) - 3d;
		yw = (sby / 2d) - 3d;
		GraphicsWindow.PenColor = col;
		if (igt == 1d)
		{
			GraphicsWindow.DrawLine(xt - xw, yt - yw, xt + xw, yt + yw);
			GraphicsWindow.DrawLine(xt - xw, yt + yw, xt + xw, yt - yw);
		}
		else
		{
			if (igt == 2d)
			{
				rad = (xw + yw) / 2d;
				xd = xt - rad;
				yd = yt - rad;
				GraphicsWindow.DrawEllipse(xd, yd, rad * 2d, rad * 2d);
			}
		}
	}

	private static void inicial()
	{
		s = s + vkps + "<Q>uit          (Exit the program)";
		s = s + vkps + "<B>oss         (Chief goes)";
		s = s + vkps + "<A>utoplay  (Program plays alone)";
		s += vkps;
		s = s + vkps + "Press <Enter> or <Space>";
		s = s + vkps + "       to make your move.";
		s += vkps;
		s = s + vkps + "Use the keypad keys to move";
		s = s + vkps + "the cursor (NumLock mode is off!):";
		s += vkps;
		s = s + vkps + "                 7   8   9";
		s += vkps;
		s = s + vkps + "                 4        6";
		s += vkps;
		s = s + vkps + "                 1   2   3";
		s += vkps;
		s = s + vkps + "Pressing of a button equivalent:";
		s = s + vkps + "    left - <Enter>, right - <B>";
		s += vkps;
		s = s + vkps + "       Program  :  Player";
		s += vkps;
		GraphicsWindow.BrushColor = GraphicsWindow.GetColorFromRGB(102d, 102d, 102d);
		GraphicsWindow.DrawText(prav, verx, s);
		progr = 0d;
		igrok = 0d;
		xbeg = 30d;
		ybeg = 30d;
		sbx = 16d;
		sby = 16d;
		// weight[n] is the worth of a line holding n stones of one side and none of the other. A
		// stone's gain in a line where the count reaches n is weight[n+1] - weight[n], e.g. 20 - 4
		// = 16 when the count reaches 2. weight[6] keeps index lip + 1 defined when a line reaches
		// five.
		weight = SetArrayValue(0d, weight, 0d);
		weight = SetArrayValue(0d, weight, 1d);
		weight = SetArrayValue(4d, weight, 2d);
		weight = SetArrayValue(20d, weight, 3d);
		weight = SetArrayValue(100d, weight, 4d);
		weight = SetArrayValue(500d, weight, 5d);
		weight = SetArrayValue(0d, weight, 6d);
		// The cursor is one pixel smaller than a cell.
		Controls.SetSize(kurs, sbx - 1d, sby - 1d);
		newgame();
	}

	/// <summary>
	/// Clears the window, shows a credits message and ends the program.
	/// </summary>
	private static void konec()
	{
		GraphicsWindow.Clear();
		s = "Designed by Example Games Inc., 1985" + vkps;
		s = s + "Modified by Sam Sample, Sampletown, 1999" + vkps;
		s += "version 2 for 'sb1', 13/05/23, size 24576";
		GraphicsWindow.ShowMessage(s, "Gomoku");
		Program.End();
	}

	/// <summary>
	/// Plays a stone for player at x, y and updates every five-cell line through it. For each
	/// direction t and each of the five possible start cells, that side's count grows by one, a
	/// count of 5 marks a win, and the cells of the line get their value entries adjusted. Then it
	/// records and draws the stone, and either marks the winning five in red or passes the turn.
	/// </summary>
	private static void movexod()
	{
		winline = 0d;
		oppon = 3d - player;
		gameend = 0d;
		t = 0d;
		while (true)
		{
			if (!(t <= 3d))
			{
				break;
			}
			k = 0d;
			while (true)
			{
				if (!(k <= 4d))
				{
					break;
				}
				// The sgn results give the start offset per direction: t = 0 moves the start k
				// cells left, 1 left and down, 2 down, 3 right and down. The l loop below walks
				// back the other way from that start.
				znak = t - 2d;
				sgn();
				x1 = x + znak * k;
				znak = t;
				sgn();
				y1 = y - znak * k;
				// fits keeps only start cells whose whole five lies on the board. A horizontal
				// start needs x1 from 1 to 15 so that x1 + 4 stays within 19; direction 3 runs
				// toward lower x, so its start needs x1 from 5 to 19.
				fits = 0d;
				if (t == 0d)
				{
					if (x1 > 0d)
					{
						if (x1 < 16d)
						{
							fits = -1d;
						}
					}
				}
				else
				{
					if (t == 1d)
					{
						if (x1 > 0d)
						{
							if (x1 < 16d)
							{
								if (y1 > 0d)
								{
									if (y1 < 16d)
									{
										fits = -1d;
									}
								}
							}
						}
					}
					else
					{
						if (t == 2d)
						{
							if (y1 > 0d)
							{
								if (y1 < 16d)
								{
									fits = -1d;
								}
							}
						}
						else
						{
							if (t == 3d)
							{
								if (x1 > 4d)
								{
									if (x1 < 20d)
									{
										if (y1 > 0d)
										{
											if (y1 < 16d)
											{
												fits = -1d;
											}
										}
									}
								}
							}
						}
					}
				}
				if (fits != 0d)
				{
					num = GetArrayValue(GetArrayValue(GetArrayValue(GetArrayValue(linp, t), x1), y1), player);
					num += 1d;
					if (num == 1d)
					{
						// This side's first stone in the line removes one (line, side) pair from
						// totlin.
						totlin -= 1d;
					}
					else
					{
						if (num == 5d)
						{
							gameend = -1d;
						}
					}
					linp = SetArrayValue(SetArrayValue(SetArrayValue(SetArrayValue(num, GetArrayValue(GetArrayValue(GetArrayValue(linp, t), x1), y1), player), GetArrayValue(GetArrayValue(linp, t), x1), y1), GetArrayValue(linp, t), x1), linp, t);
					if (gameend != 0d)
					{
						// Only the first winning direction is kept, since one stone can complete
						// fives in two directions.
						if (winline == 0d)
						{
							winline = t + 1d;
						}
					}
					lip = GetArrayValue(GetArrayValue(GetArrayValue(GetArrayValue(linp, t), x1), y1), player);
					lio = GetArrayValue(GetArrayValue(GetArrayValue(GetArrayValue(linp, t), x1), y1), oppon);
					l = 0d;
					while (true)
					{
						if (!(l <= 4d))
						{
							break;
						}
						znak = t - 2d;
						sgn();
						x11 = x1 - znak * l;
						znak = t;
						sgn();
						y11 = y1 + znak * l;
						// While the opponent has no stone in the line, every cell of it gains what
						// one more stone would add.
						if (lio == 0d)
						{
							value = SetArrayValue(SetArrayValue(SetArrayValue(GetArrayValue(GetArrayValue(GetArrayValue(value, x11), y11), player) + GetArrayValue(weight, lip + 1d) - GetArrayValue(weight, lip), GetArrayValue(GetArrayValue(value, x11), y11), player), GetArrayValue(value, x11), y11), value, x11);
						}
						else
						{
							// When this stone is the first to enter a line the opponent already
							// holds, the opponent's whole stake in it is withdrawn. Those gains
							// summed to weight[lio + 1]; three stones, for instance, gave 4 + 16 +
							// 80 = 100 = weight[4]. Lines already holding both sides are left
							// alone.
							if (lip == 1d)
							{
								value = SetArrayValue(SetArrayValue(SetArrayValue(GetArrayValue(GetArrayValue(GetArrayValue(value, x11), y11), oppon) - GetArrayValue(weight, lio + 1d), GetArrayValue(GetArrayValue(value, x11), y11), oppon), GetArrayValue(value, x11), y11), value, x11);
							}
						}
						l += 1d;
					}
				}
				k += 1d;
			}
			t += 1d;
		}
		board = SetArrayValue(SetArrayValue(player, GetArrayValue(board, x), y), board, x);
		igt = player;
		col = GraphicsWindow.GetColorFromRGB(0d, 255d, 255d * (igt - 2d));
		// On a win, x, y first walks forward along the win direction to the last own stone, then
		// five cells are drawn in red stepping back.
		if (gameend < 0d)
		{
			if (winline == 1d)
			{
				dx = 1d;
				dy = 0d;
			}
			else
			{
				if (winline == 2d)
				{
					dx = 1d;
					dy = 1d;
				}
				else
				{
					if (winline == 3d)
					{
						dx = 0d;
						dy = 1d;
					}
					else
					{
						if (winline == 4d)
						{
							dx = -1d;
							dy = 1d;
						}
					}
				}
			}
			col = GraphicsWindow.GetColorFromRGB(255d, 0d, 0d);
			while (true)
			{
				if (!(GetArrayValue(GetArrayValue(board, x + dx), y + dy) != 0d && GetArrayValue(GetArrayValue(board, x + dx), y + dy) == player))
				{
					break;
				}
				x += dx;
				y += dy;
			}
			i = 1d;
			while (true)
			{
				if (!(i <= 5d))
				{
					break;
				}
				xx = x;
				yy = y;
				dramov();
				x -= dx;
				y -= dy;
				i += 1d;
			}
		}
		else
		{
			xx = x;
			yy = y;
			dramov();
			// The turn passes only after a move that does not win; after a win, newgame sets
			// player to 1.
			player = oppon;
			Controls.Move(kurs, (x + 1d) * sbx - 1d, (21d - y) * sby - 1d);
		}
	}

	/// <summary>
	/// Blacks out the board area and zeroes board, value and linp for both sides and all
	/// directions. It also resets the turn, tie count and cursor; progr and igrok persist, and
	/// gameend is not touched.
	/// </summary>
	private static void newgame()
	{
		GraphicsWindow.BrushColor = GraphicsWindow.GetColorFromRGB(0d, 0d, 0d);
		GraphicsWindow.PenColor = GraphicsWindow.GetColorFromRGB(0d, 0d, 0d);
		xn1 = xbeg;
		yn1 = ybeg;
		xn2 = xbeg + 19d * sbx;
		yn2 = ybeg + 19d * sby;
		GraphicsWindow.FillRectangle(xn1, yn1, xn2 - xn1 + 1d, yn2 - yn1 + 1d);
		GraphicsWindow.DrawRectangle(xn1, yn1, xn2 - xn1 + 1d, yn2 - yn1 + 1d);
		i = 1d;
		while (true)
		{
			if (!(i <= 19d))
			{
				break;
			}
			j = 1d;
			while (true)
			{
				if (!(j <= 19d))
				{
					break;
				}
				board = SetArrayValue(SetArrayValue(0d, GetArrayValue(board, i), j), board, i);
				c = 1d;
				while (true)
				{
					if (!(c <= 2d))
					{
						break;
					}
					value = SetArrayValue(SetArrayValue(SetArrayValue(0d, GetArrayValue(GetArrayValue(value, i), j), c), GetArrayValue(value, i), j), value, i);
					d = 0d;
					while (true)
					{
						if (!(d <= 3d))
						{
							break;
						}
						linp = SetArrayValue(SetArrayValue(SetArrayValue(SetArrayValue(0d, GetArrayValue(GetArrayValue(GetArrayValue(linp, d), i), j), c), GetArrayValue(GetArrayValue(linp, d), i), j), GetArrayValue(linp, d), i), linp, d);
						d += 1d;
					}
					c += 1d;
				}
				j += 1d;
			}
			i += 1d;
		}
		player = 1d;
		// 2040 (line, side) pairs: the 285 + 285 + 225 + 225 five-cell lines, once for each side;
		// at 0, every line holds both colours.
		totlin = (19d * (19d - 4d) + (19d - 4d) * (19d - 4d)) * 4d;
		flag = 0d;
		x = 10d;
		y = x;
		// Every two human wins raise the computer's attack factor by one, up to 15.
		atfac = Math.Floor(igrok / 2d);
		if (atfac > 15d)
		{
			atfac = 15d;
		}
		Controls.Move(kurs, (x + 1d) * sbx - 1d, (21d - y) * sby - 1d);
		riboard();
	}

	private static void prgmak()
	{
		// All lines are blocked for both sides, so nobody can make five.
		if (totlin <= 0d)
		{
			s = "Tie game!" + vkps;
			gameend = -1d;
			GraphicsWindow.ShowMessage(s, "Gomoku");
			newgame();
		}
		else
		{
			oppon = 3d - player;
			// The centre starts as the choice. With max at 4, an empty centre is beaten only by a
			// score above 4. On an empty board every score is just the random 1 to 4, so the first
			// move goes to 10, 10.
			max = -32767d;
			x = 10d;
			y = 10d;
			if (GetArrayValue(GetArrayValue(board, x), y) == 0d)
			{
				max = 4d;
			}
			i = 1d;
			while (true)
			{
				if (!(i <= 19d))
				{
					break;
				}
				j = 1d;
				while (true)
				{
					if (!(j <= 19d))
					{
						break;
					}
					if (GetArrayValue(GetArrayValue(board, i), j) == 0d)
					{
						// Attack is scaled by (16 + atfac) / 16 and floored, defence is added as
						// is, and a random 1 to 4 breaks ties. Example: own 40, opponent 20 and
						// atfac 2 give floor(40 * 18 / 16) = 45, plus 20, plus the random part.
						valu = Math.Floor(GetArrayValue(GetArrayValue(GetArrayValue(value, i), j), player) * (16d + atfac) / 16d) + GetArrayValue(GetArrayValue(GetArrayValue(value, i), j), oppon) + Math.GetRandomNumber(4d);
						if (valu > max)
						{
							x = i;
							y = j;
							max = valu;
						}
					}
					j += 1d;
				}
				i += 1d;
			}
			movexod();
			if (gameend != 0d)
			{
				progr += 1d;
				s = "I won!" + vkps;
				GraphicsWindow.ShowMessage(s, "Gomoku");
				newgame();
			}
		}
	}

	/// <summary>
	/// Redraws the score line, computer first, then the 20 grid lines each way around the 19 by 19
	/// cells, then each cell's mark from board.
	/// </summary>
	private static void riboard()
	{
		GraphicsWindow.BrushColor = GraphicsWindow.GetColorFromRGB(0d, 0d, 0d);
		GraphicsWindow.FillRectangle(prav + 20d, verx + 310d, 150d, 24d);
		GraphicsWindow.BrushColor = GraphicsWindow.GetColorFromRGB(102d, 102d, 102d);
		GraphicsWindow.DrawText(prav + 50d, verx + 312d, progr);
		GraphicsWindow.DrawText(prav + 110d, verx + 312d, igrok);
		GraphicsWindow.PenColor = GraphicsWindow.GetColorFromRGB(102d, 102d, 102d);
		i = 0d;
		while (true)
		{
			if (!(i <= 19d))
			{
				break;
			}
			GraphicsWindow.DrawLine(xbeg, ybeg + i * sby, xbeg + 19d * sbx, ybeg + i * sby);
			GraphicsWindow.DrawLine(xbeg + i * sbx, ybeg, xbeg + i * sbx, ybeg + 19d * sby);
			i += 1d;
		}
		i = 1d;
		while (true)
		{
			if (!(i <= 19d))
			{
				break;
			}
			j = 1d;
			while (true)
			{
				if (!(j <= 19d))
				{
					break;
				}
				igt = GetArrayValue(GetArrayValue(board, i), j);
				col = GraphicsWindow.GetColorFromRGB(0d, 255d, 255d * (igt - 2d));
				xx = i;
				yy = j;
				dramov();
				j += 1d;
			}
			i += 1d;
		}
	}

	/// <summary>
	/// Replaces znak with its sign, -1, 0 or 1; callers store the argument in znak first and read
	/// the result back from it.
	/// </summary>
	private static void sgn()
	{
		if (znak < 0d)
		{
			znak = -1d;
		}
		else
		{
			if (znak > 0d)
			{
				znak = 1d;
			}
			else
			{
				znak = 0d;
			}
		}
	}

	/// <summary>
	/// Saves the window size for ontextread, shrinks the window to 10 by 10 and sets flag so that
	/// key and mouse input is ignored until Enter.
	/// </summary>
	private static void boss()
	{
		wir = GraphicsWindow.Width;
		vys = GraphicsWindow.Height;
		GraphicsWindow.Width = 10d;
		GraphicsWindow.Height = 10d;
		GraphicsWindow.ShowMessage("После закрытия сообщения нажмите 'Erter' для возврата или 'Space' для выхода", "");
		flag = -1d;
	}
}
