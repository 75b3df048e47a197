/*
 * Draws GameForm's framed interface pieces and answers tile questions about the map. The drawing
 * routines build target boxes, windows, boxes and scroll bars from stacked filled rectangles, each
 * later layer painted inside the one before, with corner or header pieces taken from imgMain and
 * imgInterface. CheckFriend and ItemCost derive values from the shared HumanEnabled, HumanFriend
 * and ItemKenkyu arrays. SimTakasa stages a height edit in the shared TTakasa grid, recurses into
 * neighbouring cells and counts refusals in TTakaOK, and writes back to MapTakasa only when none
 * were counted. The fence and wall searches classify tiles from MapIndex and MapData, and they use
 * the shape codes that SimTakasa leaves in MapTakasa to decide which sides get a flag.
 */
using form;
using bririlin.unity.ui;

namespace form
{
	public partial class GameForm : MyFormBase
	{
		/// <summary>
		/// Paints three nested filled rectangles, each pass overwriting the one before. The outer
		/// one covers the full GWidth by GHeight area, the next starts one pixel in and is 3
		/// narrower, and the inner fill starts two pixels in and is 5 narrower. Left and top edges
		/// therefore show one pixel of each outer colour, while the right and bottom edges keep one
		/// middle pixel and two dark pixels. For example, x=10 and GWidth=20 give dark at 10–29,
		/// middle at 11–27 and fill at 12–26.
		/// </summary>
		public void DrawTargetBox(Graphics g, int x, int y, int GWidth, int GHeight)
		{
			g.SetColor(70, 84, 79);
			g.FillRect(x + 2 - 2, y + 2 - 2, GWidth - 5 + 5, GHeight - 5 + 5);
			g.SetColor(160, 177, 240);
			g.FillRect(x + 2 - 1, y + 2 - 1, GWidth - 5 + 2, GHeight - 5 + 2);
			g.SetColor(240, 242, 250);
			g.FillRect(x + 2, y + 2, GWidth - 5, GHeight - 5);
		}

		public static void DrawWindow(Graphics g, int GWidth, int GHeight, int GTop, string T_S)
		{
			// X and Y are both 240, so X / 2 and Y / 2 centre every window on (120, 120) whatever
			// the canvas size; GTop only shifts it vertically. For example, GWidth=100, GHeight=60
			// and GTop=0 put the inner frame's top-left at (70, 90) and the outermost layer at
			// (68, 88), 105 by 64.
			int X = 0x10 * 15;
			int Y = 0x10 * 15;

			g.SetColor(62, 36, 0);
			g.FillRect(X / 2 - GWidth / 2 - 2, Y / 2 - GHeight / 2 - 2 + GTop, GWidth + 5, GHeight + 5 - 1);
			g.SetColor(70, 84, 79);
			g.FillRect(X / 2 - GWidth / 2 - 2, Y / 2 - GHeight / 2 - 2 + GTop, GWidth + 5 - 1, GHeight + 5 - 1 - 1);
			g.SetColor(229, 147, 21);
			g.FillRect(X / 2 - GWidth / 2 - 1, Y / 2 - GHeight / 2 - 1 + GTop, GWidth + 2, GHeight + 2 - 1);
			g.SetColor(226, 178, 112);
			g.FillRect(X / 2 - GWidth / 2, Y / 2 - GHeight / 2 + GTop, GWidth, GHeight - 1);
			g.SetColor(248, 234, 218);
			g.FillRect(X / 2 - GWidth / 2 + 1, Y / 2 - GHeight / 2 + GTop + 1, GWidth - 2, GHeight - 2 - 1);

			// Overlays imgInterface at the inner frame's top-left corner, with GWidth as its width
			// argument so it lines up with the frame across the whole window.
			g.DrawImage(imgInterface, X / 2 - GWidth / 2, Y / 2 - GHeight / 2 + GTop - 0, 0, 45, GWidth, 19);

			g.SetColor(0, 0, 100);
			// The x argument is the window centre, not its left edge, and y lands 2 pixels below
			// the inner frame's top (-1 + 15 - 12 = +2).
			g.DrawString(T_S, X / 2, Y / 2 - GHeight / 2 - 1 + GTop + 15 - 12, 2);
			// Resets the colour to black so drawing that follows on the same Graphics does not
			// inherit the title colour.
			g.SetColor(0, 0, 0);
		}

		/// <summary>
		/// Takes two corner points rather than a size: the fill spans BoxX2 - BoxX1 by BoxY2 -
		/// BoxY1, so (10, 20, 50, 40) fills 40 by 20.
		/// </summary>
		public static void DrawBox(Graphics g, int BoxX1, int BoxY1, int BoxX2, int BoxY2)
		{
			g.SetColor(253, 247, 242);
			g.FillRect(BoxX1, BoxY1, BoxX2 - BoxX1, BoxY2 - BoxY1);

			g.SetColor(248, 204, 183);
			// The outline sits one pixel inside the fill and is 3 shorter in each direction, which
			// leaves a margin on the right and bottom.
			g.DrawRect(BoxX1 + 1, BoxY1 + 1, BoxX2 - BoxX1 - 3, BoxY2 - BoxY1 - 3);

			// Corners are repainted in a flat colour first, so any transparent pixels in the
			// corner pieces drawn below show that colour instead of the box fill or the outline.
			g.SetColor(240, 242, 250);
			g.FillRect(BoxX1 + 0, BoxY1 + 0, 4, 4);

			g.FillRect(BoxX2 - 4, BoxY1 + 0, 4, 4);

			g.FillRect(BoxX2 - 4, BoxY2 - 4, 4, 4);

			g.FillRect(BoxX1 + 0, BoxY2 - 4, 4, 4);

			// Each corner gets a 4 by 4 piece of imgMain. The third and fourth arguments pick 8 or
			// 12 for the left or right side and 0 or 4 for the top or bottom, matching the corner
			// it is drawn on.
			g.DrawImage(imgMain, BoxX1 + 0, BoxY1 + 0, 8 + 0, 0, 4, 4);
			g.DrawImage(imgMain, BoxX2 - 4, BoxY1 + 0, 8 + 4, 0, 4, 4);
			g.DrawImage(imgMain, BoxX2 - 4, BoxY2 - 4, 8 + 4, 4, 4, 4);
			g.DrawImage(imgMain, BoxX1 + 0, BoxY2 - 4, 8 + 0, 4, 4, 4);
		}

		/// <summary>
		/// Draws a 3-pixel-wide track of THeight - 1 pixels (at least 1) and a thumb. TMax -
		/// TBarCountMax, floored at 0, is the number of scroll steps, so the track splits into that
		/// many plus one equal slices. The thumb sits at slice TFormY and is one slice plus one
		/// pixel tall.
		/// </summary>
		public static void DrawScrollBarY(Graphics g, int TX, int TY, int THeight, int TBarCountMax, int TFormY, int TMax)
		{
			THeight = THeight - 1;
			if (THeight <= 1)
			{
				THeight = 1;
			}

			g.SetColor(228, 214, 218);
			g.FillRect(TX, TY, 3, THeight);

			int TBarCntMax;
			// Example: THeight 101 becomes 100, and TMax 14 with TBarCountMax 10 gives 4 steps and
			// 5 slices. The thumb is 100 / 5 + 1 = 21 tall, and TFormY 2 puts it 200 / 5 = 40
			// below TY. When everything fits, there is one slice and the thumb fills the track.
			TBarCntMax = TMax - TBarCountMax;
			if (TBarCntMax < 0)
			{
				TBarCntMax = 0;
			}

			g.SetColor(179, 118, 95);
			// The floor at 0 keeps the divisor at 1 or more. TFormY is not clamped, so a value
			// outside 0..TBarCntMax places the thumb outside the track.
			g.FillRect(TX, TY + THeight * TFormY / (TBarCntMax + 1), 3, THeight / (1 + TBarCntMax) + 1);
			g.SetColor(255, 220, 149);
			// The highlight is one pixel wide in the thumb's middle column, starts one pixel below
			// the thumb's top and is two pixels shorter.
			g.FillRect(TX + 1, TY + THeight * TFormY / (TBarCntMax + 1) + 1, 1, THeight / (1 + TBarCntMax) + 1 - 2);
		}

		/// <summary>
		/// Recomputes HumanFriendMax for every slot. A slot's count is the number of other enabled
		/// slots it marks with a positive HumanFriend value, and a disabled slot ends at 0 because
		/// the enabled test covers both indices. Only row Wk0 is read, so a one-sided mark counts
		/// for one slot and not the other. The counts are a snapshot and go stale when HumanEnabled
		/// or HumanFriend change.
		/// </summary>
		internal static void CheckFriend()
		{
			int Wk0;
			int Wk1;

			for (Wk0 = 0; Wk0 < HumanMax; ++Wk0)
			{
				HumanFriendMax[Wk0] = 0;
				for (Wk1 = 0; Wk1 < HumanMax; ++Wk1)
				{
					if (HumanEnabled[Wk0] > 0 && HumanEnabled[Wk1] > 0 && Wk0 != Wk1 && HumanFriend[Wk0][Wk1] > 0)
					{
						++HumanFriendMax[Wk0];
					}
				}
			}
		}

		/// <summary>
		/// 研究  </summary>
		internal static int ItemCost(int TItemIndex, int TM)
		{
			// For TM 0–2, the cost is column TM of ItemKenkyu[TItemIndex], capped at 999. For TM
			// 3, it is column 3 halved with integer division and not capped, so 7 gives 3. Any TM
			// above 3 gives 0, and negative results become 0. TM must not be negative, because TM
			// < 3 would then index below 0.
			int R;

			R = 0;
			if (TM < 3)
			{
				R = ItemKenkyu[TItemIndex][TM] * 100 / 100;
				if (R > 999)
				{
					R = 999;
				}
			}
			else if (TM == 3)
			{
				R = ItemKenkyu[TItemIndex][3] / 2 * 100 / 100;
			}
			if (R < 0)
			{
				R = 0;
			}

			return R;
		}

		/// <summary>
		/// Tries to raise (TMode 0) or lower (TMode 1) the height of one cell. Each value holds a
		/// level in value / 20 and a shape code in value % 20. A top-level call (TSaiki 0) copies
		/// MapTakasa into TTakasa and edits only that copy, recursing with TSaiki 1 to raise the
		/// cells a raise pulls along. It copies the result back only if TTakaOK counted no refusal,
		/// so a rejected raise leaves MapTakasa unchanged. Because it reads up to two cells away on
		/// both axes, every cell visited must be at least two cells from each map edge.
		/// </summary>
		public void SimTakasa(int TX, int TY, int TMode, int TSaiki)
		{
			int Wk;
			// Only the top-level call resets the copy and the refusal count, because recursive
			// calls must keep the changes made so far.
			if (TSaiki == 0)
			{
				for (Wk = 0; Wk <= MapMaxY - 1; Wk++)
				{
					for (int _Wk = 0; _Wk <= MapMaxX - 1; _Wk++)
					{
						TTakasa[_Wk][Wk] = MapTakasa[_Wk][Wk];
					}
				}
				TTakaOK = 0;
			}
			int KijunKai;
			KijunKai = 0;
			if (TMode == 1)
			{
				// A cell at level 1 or more drops one level and keeps its shape code (45 becomes
				// 25). At level 0 it becomes 0 and loses its code (15 becomes 0). Lowering never
				// touches TTakaOK or neighbours, so a top-level lower is committed.
				if (TTakasa[TX][TY] / 20 * 20 >= 20)
				{
					TTakasa[TX][TY] = (sbyte)(TTakasa[TX][TY] - 20);
				}
				else
				{
					TTakasa[TX][TY] = 0;
				}
			}
			if (TMode == 0)
			{
				// Raising needs TakasaSyuui to return at least 9 for this cell and a level of 2 or
				// less, so levels top out at 3. The cell becomes the next level times 20 with
				// shape code 0, so 23 becomes 40.
				if (TakasaSyuui(TX, TY) >= 9 && TTakasa[TX][TY] / 20 <= 2)
				{
					TTakasa[TX][TY] = (sbyte)((TTakasa[TX][TY] / 20 + 1) * 20);
					// Lower neighbours keep their level but get a new code. (0,+1) gets 1 and
					// (+1,0) gets 2 whenever lower, so 20 below a raise to 40 becomes 21. (0,-1)
					// gets 3 and (-1,0) gets 4 only when the two diagonals beside them are lower
					// too. Codes 6, 9, 10 and 11 replace an edge code when one diagonal is not
					// lower. Later tests overwrite earlier ones.
					if (TTakasa[TX][TY] / 20 > TTakasa[TX][TY + 1] / 20)
					{
						TTakasa[TX][TY + 1] = (sbyte)((TTakasa[TX][TY + 1] / 20) * 20 + 1);
					}
					if (TTakasa[TX][TY] / 20 > TTakasa[TX][TY + 1] / 20 && TTakasa[TX][TY] / 20 > TTakasa[TX + 1][TY + 1] / 20 && TTakasa[TX][TY] / 20 > TTakasa[TX][TY + 2] / 20 && TTakasa[TX][TY] / 20 <= TTakasa[TX - 1][TY + 1] / 20)
					{
						TTakasa[TX][TY + 1] = (sbyte)((TTakasa[TX][TY + 1] / 20) * 20 + 6);
					}
					if (TTakasa[TX][TY] / 20 > TTakasa[TX][TY + 1] / 20 && TTakasa[TX][TY] / 20 > TTakasa[TX - 1][TY + 1] / 20 && TTakasa[TX][TY] / 20 > TTakasa[TX][TY + 2] / 20 && TTakasa[TX][TY] / 20 <= TTakasa[TX + 1][TY + 1] / 20)
					{
						TTakasa[TX][TY + 1] = (sbyte)((TTakasa[TX][TY + 1] / 20) * 20 + 10);
					}
					if (TTakasa[TX][TY] / 20 > TTakasa[TX + 1][TY] / 20)
					{
						TTakasa[TX + 1][TY] = (sbyte)((TTakasa[TX + 1][TY] / 20) * 20 + 2);
					}
					if (TTakasa[TX][TY] / 20 > TTakasa[TX + 1][TY] / 20 && TTakasa[TX][TY] / 20 > TTakasa[TX + 1][TY + 1] / 20 && TTakasa[TX][TY] / 20 > TTakasa[TX + 2][TY] / 20 && TTakasa[TX][TY] / 20 <= TTakasa[TX + 1][TY - 1] / 20)
					{
						TTakasa[TX + 1][TY] = (sbyte)((TTakasa[TX + 1][TY] / 20) * 20 + 6);
					}
					if (TTakasa[TX][TY] / 20 > TTakasa[TX + 1][TY] / 20 && TTakasa[TX][TY] / 20 > TTakasa[TX + 1][TY - 1] / 20 && TTakasa[TX][TY] / 20 > TTakasa[TX + 2][TY] / 20 && TTakasa[TX][TY] / 20 <= TTakasa[TX + 1][TY + 1] / 20)
					{
						TTakasa[TX + 1][TY] = (sbyte)((TTakasa[TX + 1][TY] / 20) * 20 + 9);
					}
					if (TTakasa[TX][TY] / 20 > TTakasa[TX][TY - 1] / 20 && TTakasa[TX][TY] / 20 > TTakasa[TX + 1][TY - 1] / 20 && TTakasa[TX][TY] / 20 > TTakasa[TX - 1][TY - 1] / 20)
					{
						TTakasa[TX][TY - 1] = (sbyte)((TTakasa[TX][TY - 1] / 20) * 20 + 3);
					}
					if (TTakasa[TX][TY] / 20 > TTakasa[TX][TY - 1] / 20 && TTakasa[TX][TY] / 20 > TTakasa[TX - 1][TY - 1] / 20 && TTakasa[TX][TY] / 20 > TTakasa[TX][TY - 2] / 20 && TTakasa[TX][TY] / 20 <= TTakasa[TX + 1][TY - 1] / 20)
					{
						TTakasa[TX][TY - 1] = (sbyte)((TTakasa[TX][TY - 1] / 20) * 20 + 11);
					}
					if (TTakasa[TX][TY] / 20 > TTakasa[TX][TY - 1] / 20 && TTakasa[TX][TY] / 20 > TTakasa[TX + 1][TY - 1] / 20 && TTakasa[TX][TY] / 20 > TTakasa[TX][TY - 2] / 20 && TTakasa[TX][TY] / 20 <= TTakasa[TX - 1][TY - 1] / 20)
					{
						TTakasa[TX][TY - 1] = (sbyte)((TTakasa[TX][TY - 1] / 20) * 20 + 9);
					}
					if (TTakasa[TX][TY] / 20 > TTakasa[TX - 1][TY] / 20 && TTakasa[TX][TY] / 20 > TTakasa[TX - 1][TY - 1] / 20 && TTakasa[TX][TY] / 20 > TTakasa[TX - 1][TY + 1] / 20)
					{
						TTakasa[TX - 1][TY] = (sbyte)((TTakasa[TX - 1][TY] / 20) * 20 + 4);
					}
					if (TTakasa[TX][TY] / 20 > TTakasa[TX - 1][TY] / 20 && TTakasa[TX][TY] / 20 > TTakasa[TX - 1][TY - 1] / 20 && TTakasa[TX][TY] / 20 > TTakasa[TX - 2][TY] / 20 && TTakasa[TX][TY] / 20 <= TTakasa[TX - 1][TY + 1] / 20)
					{
						TTakasa[TX - 1][TY] = (sbyte)((TTakasa[TX - 1][TY] / 20) * 20 + 11);
					}
					if (TTakasa[TX][TY] / 20 > TTakasa[TX - 1][TY] / 20 && TTakasa[TX][TY] / 20 > TTakasa[TX - 1][TY + 1] / 20 && TTakasa[TX][TY] / 20 > TTakasa[TX - 2][TY] / 20 && TTakasa[TX][TY] / 20 <= TTakasa[TX - 1][TY - 1] / 20)
					{
						TTakasa[TX - 1][TY] = (sbyte)((TTakasa[TX - 1][TY] / 20) * 20 + 10);
					}
					// Diagonals get 5 for (+1,+1), 7 for (+1,-1), 8 for (-1,+1) and 12 for
					// (-1,-1), but only when the diagonal and both edge neighbours beside it are
					// lower than the new level.
					if (TTakasa[TX][TY] / 20 > TTakasa[TX][TY + 1] / 20 && TTakasa[TX][TY] / 20 > TTakasa[TX + 1][TY] / 20 && TTakasa[TX][TY] / 20 > TTakasa[TX + 1][TY + 1] / 20)
					{
						TTakasa[TX + 1][TY + 1] = (sbyte)((TTakasa[TX + 1][TY + 1] / 20) * 20 + 5);
					}
					if (TTakasa[TX][TY] / 20 > TTakasa[TX + 1][TY - 1] / 20 && TTakasa[TX][TY] / 20 > TTakasa[TX + 1][TY] / 20 && TTakasa[TX][TY] / 20 > TTakasa[TX][TY - 1] / 20)
					{
						TTakasa[TX + 1][TY - 1] = (sbyte)((TTakasa[TX + 1][TY - 1] / 20) * 20 + 7);
					}
					if (TTakasa[TX][TY] / 20 > TTakasa[TX - 1][TY + 1] / 20 && TTakasa[TX][TY] / 20 > TTakasa[TX - 1][TY] / 20 && TTakasa[TX][TY] / 20 > TTakasa[TX][TY + 1] / 20)
					{
						TTakasa[TX - 1][TY + 1] = (sbyte)((TTakasa[TX - 1][TY + 1] / 20) * 20 + 8);
					}
					if (TTakasa[TX][TY] / 20 > TTakasa[TX - 1][TY - 1] / 20 && TTakasa[TX][TY] / 20 > TTakasa[TX - 1][TY] / 20 && TTakasa[TX][TY] / 20 > TTakasa[TX][TY - 1] / 20)
					{
						TTakasa[TX - 1][TY - 1] = (sbyte)((TTakasa[TX - 1][TY - 1] / 20) * 20 + 12);
					}
					// Marks a successful raise so the checks below can pull nearby cells up with
					// it.
					KijunKai = 1;
				}
				else
				{
					// A refused raise counts in TTakaOK; inside recursion, this vetoes the whole
					// top-level edit.
					KijunKai = 2;
					TTakaOK++;
				}
			}
			if (KijunKai == 1)
			{
				// Fills gaps: when the cell two steps away on an axis is at or above the new level
				// and the cell between is lower, that cell is raised as well. Each recursion
				// follows a successful raise and levels stop at 3, so the chain of calls is
				// finite.
				if (TTakasa[TX][TY] / 20 <= TTakasa[TX + 2][TY] / 20 && TTakasa[TX][TY] / 20 > TTakasa[TX + 1][TY] / 20 && TTakasa[TX][TY] / 20 > TTakasa[TX + 1][TY] / 20)
				{
					SimTakasa(TX + 1, TY, 0, 1);
				}
				if (TTakasa[TX][TY] / 20 <= TTakasa[TX - 2][TY] / 20 && TTakasa[TX][TY] / 20 > TTakasa[TX - 1][TY] / 20 && TTakasa[TX][TY] / 20 > TTakasa[TX - 1][TY] / 20)
				{
					SimTakasa(TX - 1, TY, 0, 1);
				}
				if (TTakasa[TX][TY] / 20 <= TTakasa[TX][TY + 2] / 20 && TTakasa[TX][TY] / 20 > TTakasa[TX][TY + 1] / 20 && TTakasa[TX][TY] / 20 > TTakasa[TX][TY + 1] / 20)
				{
					SimTakasa(TX, TY + 1, 0, 1);
				}
				if (TTakasa[TX][TY] / 20 <= TTakasa[TX][TY - 2] / 20 && TTakasa[TX][TY] / 20 > TTakasa[TX][TY - 1] / 20 && TTakasa[TX][TY] / 20 > TTakasa[TX][TY - 1] / 20)
				{
					SimTakasa(TX, TY - 1, 0, 1);
				}
				// Knight-offset check: if (-2,-1) reaches the new level while (-1,0) and (-1,-1)
				// both differ in level from this cell, one of them is raised. The edge cell is
				// tried first and the diagonal second, each only if lower and accepted by
				// TakasaSyuui; if neither qualifies, the edit is vetoed. The next seven blocks
				// apply the same rule to the other knight offsets.
				if (TTakasa[TX][TY] / 20 <= TTakasa[TX - 2][TY - 1] / 20 && TTakasa[TX][TY] / 20 != TTakasa[TX - 1][TY] / 20 && TTakasa[TX][TY] / 20 != TTakasa[TX - 1][TY - 1] / 20)
				{
					if (TTakasa[TX][TY] / 20 > TTakasa[TX - 1][TY] / 20 && TakasaSyuui(TX - 1, TY) >= 9)
					{
						SimTakasa(TX - 1, TY, 0, 1);
					}
					else if (TTakasa[TX][TY] / 20 > TTakasa[TX - 1][TY - 1] / 20 && TakasaSyuui(TX - 1, TY - 1) >= 9)
					{
						SimTakasa(TX - 1, TY - 1, 0, 1);
					}
					else
					{
						TTakaOK++;
					}
				}
				if (TTakasa[TX][TY] / 20 <= TTakasa[TX - 1][TY - 2] / 20 && TTakasa[TX][TY] / 20 != TTakasa[TX][TY - 1] / 20 && TTakasa[TX][TY] / 20 != TTakasa[TX - 1][TY - 1] / 20)
				{
					if (TTakasa[TX][TY] / 20 > TTakasa[TX][TY - 1] / 20 && TakasaSyuui(TX, TY - 1) >= 9)
					{
						SimTakasa(TX, TY - 1, 0, 1);
					}
					else if (TTakasa[TX][TY] / 20 > TTakasa[TX - 1][TY - 1] / 20 && TakasaSyuui(TX - 1, TY - 1) >= 9)
					{
						SimTakasa(TX - 1, TY - 1, 0, 1);
					}
					else
					{
						TTakaOK++;
					}
				}
				if (TTakasa[TX][TY] / 20 <= TTakasa[TX - 1][TY + 2] / 20 && TTakasa[TX][TY] / 20 != TTakasa[TX][TY + 1] / 20 && TTakasa[TX][TY] / 20 != TTakasa[TX - 1][TY + 1] / 20)
				{
					if (TTakasa[TX][TY] / 20 > TTakasa[TX][TY + 1] / 20 && TakasaSyuui(TX, TY + 1) >= 9)
					{
						SimTakasa(TX, TY + 1, 0, 1);
					}
					else if (TTakasa[TX][TY] / 20 > TTakasa[TX - 1][TY + 1] / 20 && TakasaSyuui(TX - 1, TY + 1) >= 9)
					{
						SimTakasa(TX - 1, TY + 1, 0, 1);
					}
					else
					{
						TTakaOK++;
					}
				}
				if (TTakasa[TX][TY] / 20 <= TTakasa[TX + 1][TY + 2] / 20 && TTakasa[TX][TY] / 20 != TTakasa[TX][TY + 1] / 20 && TTakasa[TX][TY] / 20 != TTakasa[TX + 1][TY + 1] / 20)
				{
					if (TTakasa[TX][TY] / 20 > TTakasa[TX][TY + 1] / 20 && TakasaSyuui(TX, TY + 1) >= 9)
					{
						SimTakasa(TX, TY + 1, 0, 1);
					}
					else if (TTakasa[TX][TY] / 20 > TTakasa[TX + 1][TY + 1] / 20 && TakasaSyuui(TX + 1, TY + 1) >= 9)
					{
						SimTakasa(TX + 1, TY + 1, 0, 1);
					}
					else
					{
						TTakaOK++;
					}
				}
				if (TTakasa[TX][TY] / 20 <= TTakasa[TX + 2][TY + 1] / 20 && TTakasa[TX][TY] / 20 != TTakasa[TX + 1][TY] / 20 && TTakasa[TX][TY] / 20 != TTakasa[TX + 1][TY + 1] / 20)
				{
					if (TTakasa[TX][TY] / 20 > TTakasa[TX + 1][TY] / 20 && TakasaSyuui(TX + 1, TY) >= 9)
					{
						SimTakasa(TX + 1, TY, 0, 1);
					}
					else if (TTakasa[TX][TY] / 20 > TTakasa[TX + 1][TY + 1] / 20 && TakasaSyuui(TX + 1, TY + 1) >= 9)
					{
						SimTakasa(TX + 1, TY + 1, 0, 1);
					}
					else
					{
						TTakaOK++;
					}
				}
				if (TTakasa[TX][TY] / 20 <= TTakasa[TX + 2][TY - 1] / 20 && TTakasa[TX][TY] / 20 != TTakasa[TX + 1][TY] / 20 && TTakasa[TX][TY] / 20 != TTakasa[TX + 1][TY - 1] / 20)
				{
					if (TTakasa[TX][TY] / 20 > TTakasa[TX + 1][TY] / 20 && TakasaSyuui(TX + 1, TY) >= 9)
					{
						SimTakasa(TX + 1, TY, 0, 1);
					}
					else if (TTakasa[TX][TY] / 20 > TTakasa[TX + 1][TY - 1] / 20 && TakasaSyuui(TX + 1, TY - 1) >= 9)
					{
						SimTakasa(TX + 1, TY - 1, 0, 1);
					}
					else
					{
						TTakaOK++;
					}
				}
				if (TTakasa[TX][TY] / 20 <= TTakasa[TX + 1][TY - 2] / 20 && TTakasa[TX][TY] / 20 != TTakasa[TX][TY - 1] / 20 && TTakasa[TX][TY] / 20 != TTakasa[TX + 1][TY - 1] / 20)
				{
					if (TTakasa[TX][TY] / 20 > TTakasa[TX][TY - 1] / 20 && TakasaSyuui(TX, TY - 1) >= 9)
					{
						SimTakasa(TX, TY - 1, 0, 1);
					}
					else if (TTakasa[TX][TY] / 20 > TTakasa[TX + 1][TY - 1] / 20 && TakasaSyuui(TX + 1, TY - 1) >= 9)
					{
						SimTakasa(TX + 1, TY - 1, 0, 1);
					}
					else
					{
						TTakaOK++;
					}
				}
				if (TTakasa[TX][TY] / 20 <= TTakasa[TX - 2][TY + 1] / 20 && TTakasa[TX][TY] / 20 != TTakasa[TX - 1][TY] / 20 && TTakasa[TX][TY] / 20 != TTakasa[TX - 1][TY + 1] / 20)
				{
					if (TTakasa[TX][TY] / 20 > TTakasa[TX - 1][TY] / 20 && TakasaSyuui(TX - 1, TY) >= 9)
					{
						SimTakasa(TX - 1, TY, 0, 1);
					}
					else if (TTakasa[TX][TY] / 20 > TTakasa[TX - 1][TY + 1] / 20 && TakasaSyuui(TX - 1, TY + 1) >= 9)
					{
						SimTakasa(TX - 1, TY + 1, 0, 1);
					}
					else
					{
						TTakaOK++;
					}
				}
				// Diagonal check: it applies if (+2,-2) reaches the new level and the diagonal
				// (+1,-1) is lower. It also needs neither two-step path, through (0,-1) and
				// (+1,-2) or through (+1,0) and (+2,-1), to lie entirely at this level. The
				// diagonal is then raised if TakasaSyuui allows; otherwise the else-if, which
				// repeats the test without that term, vetoes the edit.
				if (TTakasa[TX][TY] / 20 <= TTakasa[TX + 2][TY - 2] / 20 && (TTakasa[TX][TY] / 20 != TTakasa[TX][TY - 1] / 20 || TTakasa[TX][TY] / 20 != TTakasa[TX + 1][TY - 2] / 20) && (TTakasa[TX][TY] / 20 != TTakasa[TX + 1][TY] / 20 || TTakasa[TX][TY] / 20 != TTakasa[TX + 2][TY - 1] / 20) && TTakasa[TX][TY] / 20 > TTakasa[TX + 1][TY - 1] / 20 && TakasaSyuui(TX + 1, TY - 1) >= 9)
				{
					SimTakasa(TX + 1, TY - 1, 0, 1);
				}
				else if (TTakasa[TX][TY] / 20 <= TTakasa[TX + 2][TY - 2] / 20 && (TTakasa[TX][TY] / 20 != TTakasa[TX][TY - 1] / 20 || TTakasa[TX][TY] / 20 != TTakasa[TX + 1][TY - 2] / 20) && (TTakasa[TX][TY] / 20 != TTakasa[TX + 1][TY] / 20 || TTakasa[TX][TY] / 20 != TTakasa[TX + 2][TY - 1] / 20) && TTakasa[TX][TY] / 20 > TTakasa[TX + 1][TY - 1] / 20)
				{
					TTakaOK++;
				}
				// The same diagonal rule is applied toward (-2,+2), then (+2,+2) and (-2,-2).
				if (TTakasa[TX][TY] / 20 <= TTakasa[TX - 2][TY + 2] / 20 && (TTakasa[TX][TY] / 20 != TTakasa[TX - 1][TY] / 20 || TTakasa[TX][TY] / 20 != TTakasa[TX - 2][TY + 1] / 20) && (TTakasa[TX][TY] / 20 != TTakasa[TX][TY + 1] / 20 || TTakasa[TX][TY] / 20 != TTakasa[TX - 1][TY + 2] / 20) && TTakasa[TX][TY] / 20 > TTakasa[TX - 1][TY + 1] / 20 && TakasaSyuui(TX - 1, TY + 1) >= 9)
				{
					SimTakasa(TX - 1, TY + 1, 0, 1);
				}
				else if (TTakasa[TX][TY] / 20 <= TTakasa[TX - 2][TY + 2] / 20 && (TTakasa[TX][TY] / 20 != TTakasa[TX - 1][TY] / 20 || TTakasa[TX][TY] / 20 != TTakasa[TX - 2][TY + 1] / 20) && (TTakasa[TX][TY] / 20 != TTakasa[TX][TY + 1] / 20 || TTakasa[TX][TY] / 20 != TTakasa[TX - 1][TY + 2] / 20) && TTakasa[TX][TY] / 20 > TTakasa[TX - 1][TY + 1] / 20)
				{
					TTakaOK++;
				}
				if (TTakasa[TX][TY] / 20 <= TTakasa[TX + 2][TY + 2] / 20 && (TTakasa[TX][TY] / 20 != TTakasa[TX + 1][TY] / 20 || TTakasa[TX][TY] / 20 != TTakasa[TX + 2][TY + 1] / 20) && (TTakasa[TX][TY] / 20 != TTakasa[TX][TY + 1] / 20 || TTakasa[TX][TY] / 20 != TTakasa[TX + 1][TY + 2] / 20) && TTakasa[TX][TY] / 20 > TTakasa[TX + 1][TY + 1] / 20 && TakasaSyuui(TX + 1, TY + 1) >= 9)
				{
					SimTakasa(TX + 1, TY + 1, 0, 1);
				}
				else if (TTakasa[TX][TY] / 20 <= TTakasa[TX + 2][TY + 2] / 20 && (TTakasa[TX][TY] / 20 != TTakasa[TX + 1][TY] / 20 || TTakasa[TX][TY] / 20 != TTakasa[TX + 2][TY + 1] / 20) && (TTakasa[TX][TY] / 20 != TTakasa[TX][TY + 1] / 20 || TTakasa[TX][TY] / 20 != TTakasa[TX + 1][TY + 2] / 20) && TTakasa[TX][TY] / 20 > TTakasa[TX + 1][TY + 1] / 20)
				{
					TTakaOK++;
				}
				if (TTakasa[TX][TY] / 20 <= TTakasa[TX - 2][TY - 2] / 20 && (TTakasa[TX][TY] / 20 != TTakasa[TX - 1][TY] / 20 || TTakasa[TX][TY] / 20 != TTakasa[TX - 2][TY - 1] / 20) && (TTakasa[TX][TY] / 20 != TTakasa[TX][TY - 1] / 20 || TTakasa[TX][TY] / 20 != TTakasa[TX - 1][TY - 2] / 20) && TTakasa[TX][TY] / 20 > TTakasa[TX - 1][TY - 1] / 20 && TakasaSyuui(TX - 1, TY - 1) >= 9)
				{
					SimTakasa(TX - 1, TY - 1, 0, 1);
				}
				else if (TTakasa[TX][TY] / 20 <= TTakasa[TX - 2][TY - 2] / 20 && (TTakasa[TX][TY] / 20 != TTakasa[TX - 1][TY] / 20 || TTakasa[TX][TY] / 20 != TTakasa[TX - 2][TY - 1] / 20) && (TTakasa[TX][TY] / 20 != TTakasa[TX][TY - 1] / 20 || TTakasa[TX][TY] / 20 != TTakasa[TX - 1][TY - 2] / 20) && TTakasa[TX][TY] / 20 > TTakasa[TX - 1][TY - 1] / 20)
				{
					TTakaOK++;
				}
			}
			if (TSaiki == 0)
			{
				// Commits only from the top-level call and only with no refusal counted. After a
				// refusal, TTakasa holds the rejected state until the next top-level call
				// overwrites it.
				if (TTakaOK == 0)
				{
					for (Wk = 0; Wk <= MapMaxY - 1; Wk++)
					{
						for (int _Wk = 0; _Wk <= MapMaxX - 1; _Wk++)
						{
							MapTakasa[_Wk][Wk] = TTakasa[_Wk][Wk];
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns 1 for MapIndex 1 with MapData 40–59, 2 for 60–79 and 3 for 120–139. MapIndex 2
		/// with MapData 0–19 gives 4, but only at least two cells from every edge. MapIndex 3 gives
		/// 1 when KentikuPoint through BillKentiku is 32, 41, 75, 76 or 77, and 2 for 83. Anything
		/// else gives 0. The cases do not overlap, so the order of tests does not change the
		/// result.
		/// </summary>
		internal static int FenceOn(int TX, int TY)
		{
			int R;

			R = 0;
			if (MapIndex[TX][TY] == 1)
			{
				if (MapData[TX][TY] >= 40 && MapData[TX][TY] < 0x3c)
				{
					R = 1;
				}
			}
			if (MapIndex[TX][TY] == 1)
			{
				if (MapData[TX][TY] >= 0x3c && MapData[TX][TY] < 80)
				{
					R = 2;
				}
			}
			if (MapIndex[TX][TY] == 1)
			{
				if (MapData[TX][TY] >= 120 && MapData[TX][TY] < 140)
				{
					R = 3;
				}
			}
			if (MapIndex[TX][TY] == 2)
			{
				if (MapData[TX][TY] >= 0 && MapData[TX][TY] < 20 && TX >= 2 && TY >= 2 && TX < MapMaxX - 2 && TY < MapMaxY - 2)
				{
					R = 4;
				}
			}
			// The && stops before BillKentiku is read, so MapData only has to be a valid
			// BillKentiku index on MapIndex 3 tiles.
			if (MapIndex[TX][TY] == 3 && KentikuPoint[BillKentiku[MapData[TX][TY]]] == 0x20)
			{
				R = 1;
			}
			if (MapIndex[TX][TY] == 3 && KentikuPoint[BillKentiku[MapData[TX][TY]]] == 41)
			{
				R = 1;
			}
			if (MapIndex[TX][TY] == 3 && KentikuPoint[BillKentiku[MapData[TX][TY]]] == 75)
			{
				R = 1;
			}
			if (MapIndex[TX][TY] == 3 && KentikuPoint[BillKentiku[MapData[TX][TY]]] == 76)
			{
				R = 1;
			}
			if (MapIndex[TX][TY] == 3 && KentikuPoint[BillKentiku[MapData[TX][TY]]] == 77)
			{
				R = 1;
			}
			if (MapIndex[TX][TY] == 3 && KentikuPoint[BillKentiku[MapData[TX][TY]]] == 0x53)
			{
				R = 2;
			}
			return R;
		}

		/// <summary>
		/// Gives 1 for a MapIndex 3 building whose KentikuMode is 5, else 0; SerchFence treats such
		/// a neighbour the same as a MapIndex 0 tile.
		/// </summary>
		internal static int FenceBill(int TX, int TY)
		{
			int R;

			R = 0;
			if (MapIndex[TX][TY] == 3)
			{
				if (KentikuMode[BillKentiku[MapData[TX][TY]]] == 5)
				{
					R = 1;
				}
			}
			return R;
		}

		/// <summary>
		/// Returns one flag per side of a fenced tile: 0 for (0,-1), 1 for (+1,0), 2 for (0,+1) and
		/// 3 for (-1,0). A side is set when that neighbour is MapIndex 0 or a mode-5 building,
		/// unless the tile's shape code rules it out. Codes 2 and 4 clear both x sides and codes 1
		/// and 3 clear both y sides, which are the codes SimTakasa writes on cells beside a raised
		/// cell along x and y. A tile without a fence gets all zeros, and no tile may sit on the
		/// map border.
		/// </summary>
		internal static int[] SerchFence(int TX, int TY)
		{
			int[] R = new int[4];

			if (FenceOn(TX, TY) > 0)
			{
				if (MapIndex[TX - 1][TY] == 0 || FenceBill(TX - 1, TY) == 1)
				{
					if (MapTakasa[TX][TY] % 20 != 2 && MapTakasa[TX][TY] % 20 != 4)
					{
						R[3] = 1;
					}
				}
				if (MapIndex[TX + 1][TY] == 0 || FenceBill(TX + 1, TY) == 1)
				{
					if (MapTakasa[TX][TY] % 20 != 2 && MapTakasa[TX][TY] % 20 != 4)
					{
						R[1] = 1;
					}
				}
				if (MapIndex[TX][TY - 1] == 0 || FenceBill(TX, TY - 1) == 1)
				{
					if (MapTakasa[TX][TY] % 20 != 1 && MapTakasa[TX][TY] % 20 != 3)
					{
						R[0] = 1;
					}
				}
				if (MapIndex[TX][TY + 1] == 0 || FenceBill(TX, TY + 1) == 1)
				{
					if (MapTakasa[TX][TY] % 20 != 1 && MapTakasa[TX][TY] % 20 != 3)
					{
						R[2] = 1;
					}
				}
			}

			return R;
		}

		/// <summary>
		/// Same test as FenceBill; SerchWall uses it for its neighbour check.
		/// </summary>
		internal static int WallBill(int TX, int TY)
		{
			int R;

			R = 0;
			if (MapIndex[TX][TY] == 3)
			{
				if (KentikuMode[BillKentiku[MapData[TX][TY]]] == 5)
				{
					R = 1;
				}
			}
			return R;
		}

		/// <summary>
		/// Checks MapData alone for the ranges 100–119 and 140–179; the MapIndex test is left to
		/// the caller, as SerchWall does before calling it.
		/// </summary>
		internal static int WallOn(int TX, int TY)
		{
			int R;

			R = 0;
			if (MapData[TX][TY] >= 100 && MapData[TX][TY] < 120)
			{
				R = 1;
			}
			if (MapData[TX][TY] >= 140 && MapData[TX][TY] < 160)
			{
				R = 1;
			}
			if (MapData[TX][TY] >= 160 && MapData[TX][TY] < 180)
			{
				R = 1;
			}
			return R;
		}

		/// <summary>
		/// Uses the same side layout and shape-code rules as SerchFence, but the tile must be
		/// MapIndex 1 with WallOn returning 1, and neighbours count through WallBill.
		/// </summary>
		internal static int[] SerchWall(int TX, int TY)
		{
			int[] R = new int[4];

			if (MapIndex[TX][TY] == 1)
			{
				if (WallOn(TX, TY) == 1)
				{
					if (MapIndex[TX - 1][TY] == 0 || WallBill(TX - 1, TY) == 1)
					{
						if (MapTakasa[TX][TY] % 20 != 2 && MapTakasa[TX][TY] % 20 != 4)
						{
							R[3] = 1;
						}
					}
					if (MapIndex[TX + 1][TY] == 0 || WallBill(TX + 1, TY) == 1)
					{
						if (MapTakasa[TX][TY] % 20 != 2 && MapTakasa[TX][TY] % 20 != 4)
						{
							R[1] = 1;
						}
					}
					if (MapIndex[TX][TY - 1] == 0 || WallBill(TX, TY - 1) == 1)
					{
						if (MapTakasa[TX][TY] % 20 != 1 && MapTakasa[TX][TY] % 20 != 3)
						{
							R[0] = 1;
						}
					}
					if (MapIndex[TX][TY + 1] == 0 || WallBill(TX, TY + 1) == 1)
					{
						if (MapTakasa[TX][TY] % 20 != 1 && MapTakasa[TX][TY] % 20 != 3)
						{
							R[2] = 1;
						}
					}
				}
			}

			return R;
		}
	}
}
