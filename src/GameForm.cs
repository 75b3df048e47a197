/*
 * Holds the state of GameForm, declared as fields only. It has a few constants, instance fields
 * for the off-screen game image and touch dragging, and a large body of static fields, lookup
 * tables and image handles grouped by shared name prefixes. Because most of this state is static,
 * one copy is shared by every GameForm instance and outlives any single form, so constructing a
 * new form resets none of it. Static fields without an initializer start at zero, false or null,
 * which leaves each uninitialized array null until some code allocates it. The one property,
 * Shikin, keeps no field of its own and reads and writes save data held by the AppData singleton.
 */
using form;
using java.lang;
using java.util;
using bririlin.common;
using bririlin.unity;
using bririlin.unity.ui;
using System.Collections.Generic;
using UnityEngine;

namespace form
{
	public partial class GameForm : MyFormBase
	{
		/// <summary>
		/// Public const, so the value 40 is copied into any compiled code that reads it. Code in
		/// other assemblies must be rebuilt to pick up a change, unlike the static readonly values
		/// further down.
		/// </summary>
		public const int PINCH_SACLE_PADDING = 40;

		/// <summary>
		/// State value 0 for the instance field state_. A freshly constructed GameForm already
		/// holds 0 in state_ because int fields default to zero, so it matches STATE_MAIN without
		/// any assignment.
		/// </summary>
		public const int STATE_MAIN = 0;

		/// <summary>
		/// VIEW_X and VIEW_Y are compile-time constants fixed at 0, while VIEW_W and VIEW_H are
		/// mutable statics. The view origin therefore cannot move at runtime, but its width and
		/// height can.
		/// </summary>
		public const int VIEW_X = 0;

		public const int VIEW_Y = 0;

		/// <summary>
		/// Public static int starting at 0. A single value is shared across all forms and is not
		/// reset by constructing a new GameForm.
		/// </summary>
		public static int errorFunc_ = 0;

		/// <summary>
		/// Per-instance AppData reference. The Shikin property below does not go through it and
		/// calls AppData.GetInstance() on each access instead.
		/// </summary>
		private main.AppData apdat_;

		private bririlin.unity.ui.Canvas canvas_;

		private FormManager formMan_;

		/// <summary>
		/// Public static and initialized to 1 once per app domain, so every form shares one value.
		/// pinchScaleValue_ below is per instance and starts at 0 on each new form.
		/// </summary>
		public static int scale_ = 1;

		public int pinchScaleValue_;

		/// <summary>
		/// Per-instance off-screen target. resetOffscreen_ beside it is set to false explicitly,
		/// matching the bool default. imgGameScreen_ and graGameScreen_ hold an Image and a
		/// Graphics handle as separate references, both null until assigned.
		/// </summary>
		private Offscreen offGameScreen_;

		private bool resetOffscreen_ = false;

		private bririlin.unity.ui.Image imgGameScreen_;

		private bririlin.unity.ui.Graphics graGameScreen_;

		/// <summary>
		/// Build-drag state kept per instance: two axis flags, an active flag, the down position in
		/// buildDownX_ and buildDownY_, a lock and a frame counter. All of them start at false or 0
		/// on each new form, unlike the static state, which carries over between forms.
		/// </summary>
		public bool buildTrackX_;

		public bool buildTrachY_;

		public bool isBuildTrack_;

		public int buildDownX_;

		public int buildDownY_;

		public bool buildLock_;

		public int touchBuildDragFrame_;

		public bool touchSkip_;

		/// <summary>
		/// Internal per-instance ints set to 0 explicitly. The value matches the int default, so
		/// dropping the initializers would not change what a new form starts with.
		/// </summary>
		internal int TDownX = 0;

		internal int TDownY = 0;

		/// <summary>
		/// Public static image handle, reachable as GameForm.imgComTouch_ from any code that can
		/// see the class and shared by every instance. It is null until something assigns it.
		/// </summary>
		public static bririlin.unity.ui.Image imgComTouch_;

		public bool autoSave_;

		/// <summary>
		/// A single JRandom created during static initialization and shared by all code in the
		/// class. The values any caller draws therefore depend on every draw made before it, in any
		/// form.
		/// </summary>
		internal static JRandom Rnd = new JRandom();

		/// <summary>
		/// Four static Graphics slots that start null. Any member access through one of them throws
		/// NullReferenceException until it is assigned.
		/// </summary>
		internal static bririlin.unity.ui.Graphics G = null;

		internal static bririlin.unity.ui.Graphics G1 = null;

		internal static bririlin.unity.ui.Graphics G2 = null;

		internal static bririlin.unity.ui.Graphics G3 = null;

		/// <summary>
		/// Static flags and timers with no initializer, so each starts at 0 until written.
		/// </summary>
		internal static int DebugTitleSkip;

		internal static int DebugDevelop;

		internal static int BririlinServer;

		internal static int PointingDeviceOn = 0;

		internal static int GameSpeed;

		internal static int TitleTime;

		internal static int TitleMenuTime;

		internal static int TitleStringY;

		/// <summary>
		/// The Title-prefixed arrays are declared but not allocated here. Each stays null until
		/// some code creates it, so indexing one earlier throws NullReferenceException. Nothing in
		/// these declarations ties their lengths together, so code that treats them as parallel
		/// must allocate them with matching sizes.
		/// </summary>
		internal static int[] TitleSakuraX;

		internal static int[] TitleSakuraY;

		internal static int[] TitleSakuraPowerX;

		internal static int[] TitleSakuraPowerY;

		internal static int[] TitleSakuraTime;

		internal static int[] TitleSakuraOmote;

		internal static int[] TitleHumanTime;

		internal static int[] TitleHumanX;

		internal static int[] TitleHumanY;

		internal static int[] TitleHumanMode;

		internal static int[] TitleHumanAnime;

		internal static int[] TitleHumanFace;

		internal static int[] TitleHumanBody;

		internal static int[] TitleHumanJumpY;

		internal static int[] TitleHumanPower;

		internal static int[] TitleAnimalX;

		internal static int[] TitleAnimalTime;

		/// <summary>
		/// Plain int indexes declared next to an int[] for events. All start at 0, which is also a
		/// valid array index, so reading one before setup does not fail and selects element 0.
		/// </summary>
		internal static int IndexImgFloorMain;

		internal static int[] IndexImgEvent;

		internal static int IndexImgFence;

		internal static int IndexImgSeason;

		internal static int IndexImgSeasonB;

		internal static int IndexImgRoad1;

		internal static int IndexImgRoad2;

		internal static int IndexImgRoad3;

		internal static int ModeFormBack;

		internal static int MainForm;

		internal static int ModeForm;

		internal static int ModeNoAlpha;

		internal static int RefreshMode;

		internal static int ModeFormZenkai;

		internal static int MainModeZenkai;

		internal static int ZenkaiFormTime;

		/// <summary>
		/// Uses long elements, unlike the int state around it, so each entry holds a 64-bit value;
		/// storing one into an int field needs an explicit cast.
		/// </summary>
		internal static long[] RefreshEvent;

		internal static int ModeSortOn;

		internal static int ModeSortY;

		internal static int[] PaintMode;

		internal static int FormZyuminBack;

		internal static int FormPageMax;

		internal static int FormPageNow;

		/// <summary>
		/// sbyte arrays hold values from -128 to 127. Writing an int into one needs an explicit
		/// cast, and an out-of-range value such as 200 becomes -56 in an unchecked context.
		/// </summary>
		internal static sbyte[] FormPageBack;

		internal static int FormX;

		internal static int FormY;

		internal static sbyte[] FormBackX;

		internal static sbyte[] FormBackY;

		internal static int[] MenuZenkaiY;

		internal static int MenuSubY;

		internal static int ModeMenu;

		internal static int[] MenuTime;

		internal static int MenuSubTime;

		internal static sbyte[] MenuNew;

		internal static int ModeCaption;

		internal static int YesNoX;

		internal static int MainMode;

		/// <summary>
		/// Four rows with lengths 7, 10, 10 and 7, holding values from 0 to 2. Rows 0 and 3 are
		/// equal, and rows 1 and 2 are equal. Because the rows differ in length, an index that is
		/// valid in row 1, such as 8, throws IndexOutOfRangeException in row 0. The field is static
		/// but not readonly, so both the outer reference and any element can be replaced at
		/// runtime.
		/// </summary>
		internal static sbyte[][] TEv = new sbyte[][]
		{
			new sbyte[]
			{
				0,
				0,
				1,
				1,
				2,
				1,
				1
			},
			new sbyte[]
			{
				0,
				0,
				0,
				1,
				1,
				1,
				2,
				1,
				1,
				0
			},
			new sbyte[]
			{
				0,
				0,
				0,
				1,
				1,
				1,
				2,
				1,
				1,
				0
			},
			new sbyte[]
			{
				0,
				0,
				1,
				1,
				2,
				1,
				1
			}
		};

		/// <summary>
		/// Nine rows of eight entries each. Every row holds exactly one 2 and otherwise only 0s and
		/// 1s; for example, row 0 is 1, 1, 2, 1 followed by four 0s. Valid indexes are 0 to 8 for
		/// the row and 0 to 7 within a row. Like TEv, it is not readonly.
		/// </summary>
		internal static sbyte[][] MTakasaBox = new sbyte[][]
		{
			new sbyte[]
			{
				1,
				1,
				2,
				1,
				0,
				0,
				0,
				0
			},
			new sbyte[]
			{
				2,
				1,
				1,
				0,
				0,
				0,
				0,
				0
			},
			new sbyte[]
			{
				1,
				1,
				0,
				0,
				0,
				0,
				2,
				1
			},
			new sbyte[]
			{
				0,
				2,
				1,
				1,
				0,
				0,
				0,
				0
			},
			new sbyte[]
			{
				0,
				1,
				1,
				2,
				0,
				0,
				0,
				0
			},
			new sbyte[]
			{
				0,
				1,
				1,
				0,
				0,
				2,
				1,
				0
			},
			new sbyte[]
			{
				1,
				0,
				0,
				2,
				1,
				1,
				0,
				0
			},
			new sbyte[]
			{
				1,
				0,
				0,
				0,
				0,
				1,
				1,
				2
			},
			new sbyte[]
			{
				1,
				0,
				0,
				0,
				2,
				1,
				1,
				0
			}
		};

		/// <summary>
		/// 328 entries, so valid indexes run from 0 to 327 and anything outside throws
		/// IndexOutOfRangeException. Values rise from 0 at index 0 to a peak of 280 at index 82 and
		/// fall back to 0 at index 164. The second half repeats the first with the sign flipped, so
		/// sintbl[164 + i] equals -sintbl[i]; for instance, sintbl[10] is 62 and sintbl[174] is
		/// -62. The readonly modifier fixes only the array reference, so elements can still be
		/// overwritten.
		/// </summary>
		internal static readonly short[] sintbl = new short[]
		{
			0,
			6,
			13,
			19,
			25,
			31,
			37,
			44,
			50,
			56,
			62,
			68,
			74,
			80,
			86,
			92,
			98,
			103,
			109,
			115,
			120,
			126,
			132,
			137,
			142,
			147,
			152,
			157,
			162,
			167,
			172,
			177,
			181,
			186,
			190,
			194,
			198,
			203,
			206,
			210,
			214,
			218,
			221,
			225,
			228,
			231,
			234,
			237,
			240,
			242,
			245,
			248,
			250,
			252,
			254,
			257,
			258,
			260,
			262,
			264,
			265,
			267,
			268,
			269,
			270,
			272,
			273,
			273,
			274,
			275,
			276,
			276,
			277,
			277,
			278,
			278,
			278,
			279,
			279,
			279,
			279,
			279,
			280,
			279,
			279,
			279,
			279,
			279,
			278,
			278,
			278,
			277,
			277,
			276,
			276,
			275,
			274,
			273,
			273,
			272,
			270,
			269,
			268,
			267,
			265,
			264,
			262,
			260,
			258,
			257,
			254,
			252,
			250,
			248,
			245,
			242,
			240,
			237,
			234,
			231,
			228,
			225,
			221,
			218,
			214,
			210,
			206,
			203,
			198,
			194,
			190,
			186,
			181,
			177,
			172,
			167,
			162,
			157,
			152,
			147,
			142,
			137,
			132,
			126,
			120,
			115,
			109,
			103,
			98,
			92,
			86,
			80,
			74,
			68,
			62,
			56,
			50,
			44,
			37,
			31,
			25,
			19,
			13,
			6,
			0,
			-6,
			-13,
			-19,
			-25,
			-31,
			-37,
			-44,
			-50,
			-56,
			-62,
			-68,
			-74,
			-80,
			-86,
			-92,
			-98,
			-103,
			-109,
			-115,
			-120,
			-126,
			-132,
			-137,
			-142,
			-147,
			-152,
			-157,
			-162,
			-167,
			-172,
			-177,
			-181,
			-186,
			-190,
			-194,
			-198,
			-203,
			-206,
			-210,
			-214,
			-218,
			-221,
			-225,
			-228,
			-231,
			-234,
			-237,
			-240,
			-242,
			-245,
			-248,
			-250,
			-252,
			-254,
			-257,
			-258,
			-260,
			-262,
			-264,
			-265,
			-267,
			-268,
			-269,
			-270,
			-272,
			-273,
			-273,
			-274,
			-275,
			-276,
			-276,
			-277,
			-277,
			-278,
			-278,
			-278,
			-279,
			-279,
			-279,
			-279,
			-279,
			-280,
			-279,
			-279,
			-279,
			-279,
			-279,
			-278,
			-278,
			-278,
			-277,
			-277,
			-276,
			-276,
			-275,
			-274,
			-273,
			-273,
			-272,
			-270,
			-269,
			-268,
			-267,
			-265,
			-264,
			-262,
			-260,
			-258,
			-257,
			-254,
			-252,
			-250,
			-248,
			-245,
			-242,
			-240,
			-237,
			-234,
			-231,
			-228,
			-225,
			-221,
			-218,
			-214,
			-210,
			-206,
			-203,
			-198,
			-194,
			-190,
			-186,
			-181,
			-177,
			-172,
			-167,
			-162,
			-157,
			-152,
			-147,
			-142,
			-137,
			-132,
			-126,
			-120,
			-115,
			-109,
			-103,
			-98,
			-92,
			-86,
			-80,
			-74,
			-68,
			-62,
			-56,
			-50,
			-44,
			-37,
			-31,
			-25,
			-19,
			-13,
			-6
		};

		/// <summary>
		/// Holds the same 328 values as sintbl, shifted by 82 places, so costbl[i] equals sintbl[(i
		/// + 82) % 328]. For example, costbl[0] is sintbl[82], which is 280; costbl[82] is 0; and
		/// costbl[10] matches sintbl[92] at 277. The last entry, index 327, is 279 and mirrors
		/// sintbl[81]. An edit to one table has to be repeated in the other to keep this relation.
		/// </summary>
		internal static readonly short[] costbl = new short[]
		{
			280,
			279,
			279,
			279,
			279,
			279,
			278,
			278,
			278,
			277,
			277,
			276,
			276,
			275,
			274,
			273,
			273,
			272,
			270,
			269,
			268,
			267,
			265,
			264,
			262,
			260,
			258,
			257,
			254,
			252,
			250,
			248,
			245,
			242,
			240,
			237,
			234,
			231,
			228,
			225,
			221,
			218,
			214,
			210,
			206,
			203,
			198,
			194,
			190,
			186,
			181,
			177,
			172,
			167,
			162,
			157,
			152,
			147,
			142,
			137,
			132,
			126,
			120,
			115,
			109,
			103,
			98,
			92,
			86,
			80,
			74,
			68,
			62,
			56,
			50,
			44,
			37,
			31,
			25,
			19,
			13,
			6,
			0,
			-6,
			-13,
			-19,
			-25,
			-31,
			-37,
			-44,
			-50,
			-56,
			-62,
			-68,
			-74,
			-80,
			-86,
			-92,
			-98,
			-103,
			-109,
			-115,
			-120,
			-126,
			-132,
			-137,
			-142,
			-147,
			-152,
			-157,
			-162,
			-167,
			-172,
			-177,
			-181,
			-186,
			-190,
			-194,
			-198,
			-203,
			-206,
			-210,
			-214,
			-218,
			-221,
			-225,
			-228,
			-231,
			-234,
			-237,
			-240,
			-242,
			-245,
			-248,
			-250,
			-252,
			-254,
			-257,
			-258,
			-260,
			-262,
			-264,
			-265,
			-267,
			-268,
			-269,
			-270,
			-272,
			-273,
			-273,
			-274,
			-275,
			-276,
			-276,
			-277,
			-277,
			-278,
			-278,
			-278,
			-279,
			-279,
			-279,
			-279,
			-279,
			-280,
			-279,
			-279,
			-279,
			-279,
			-279,
			-278,
			-278,
			-278,
			-277,
			-277,
			-276,
			-276,
			-275,
			-274,
			-273,
			-273,
			-272,
			-270,
			-269,
			-268,
			-267,
			-265,
			-264,
			-262,
			-260,
			-258,
			-257,
			-254,
			-252,
			-250,
			-248,
			-245,
			-242,
			-240,
			-237,
			-234,
			-231,
			-228,
			-225,
			-221,
			-218,
			-214,
			-210,
			-206,
			-203,
			-198,
			-194,
			-190,
			-186,
			-181,
			-177,
			-172,
			-167,
			-162,
			-157,
			-152,
			-147,
			-142,
			-137,
			-132,
			-126,
			-120,
			-115,
			-109,
			-103,
			-98,
			-92,
			-86,
			-80,
			-74,
			-68,
			-62,
			-56,
			-50,
			-44,
			-37,
			-31,
			-25,
			-19,
			-13,
			-6,
			0,
			6,
			13,
			19,
			25,
			31,
			37,
			44,
			50,
			56,
			62,
			68,
			74,
			80,
			86,
			92,
			98,
			103,
			109,
			115,
			120,
			126,
			132,
			137,
			142,
			147,
			152,
			157,
			162,
			167,
			172,
			177,
			181,
			186,
			190,
			194,
			198,
			203,
			206,
			210,
			214,
			218,
			221,
			225,
			228,
			231,
			234,
			237,
			240,
			242,
			245,
			248,
			250,
			252,
			254,
			257,
			258,
			260,
			262,
			264,
			265,
			267,
			268,
			269,
			270,
			272,
			273,
			273,
			274,
			275,
			276,
			276,
			277,
			277,
			278,
			278,
			278,
			279,
			279,
			279,
			279,
			279
		};

		/// <summary>
		/// Created during static initialization through ArrayUtil.ofShortDim with the arguments 7
		/// and 193. Unlike the two tables above, no values are listed inline.
		/// </summary>
		internal static short[][] atantbl = ArrayUtil.ofShortDim(7, 193);

		/// <summary>
		/// Static image handles shared by every form instance. None has an initializer, so each is
		/// null until loaded. Array handles such as imgAnimal are themselves null, not empty
		/// arrays.
		/// </summary>
		internal static bririlin.unity.ui.Image imgOff;

		internal static bririlin.unity.ui.Image imgOff2;

		internal static bririlin.unity.ui.Image imgKirakira;

		internal static bririlin.unity.ui.Image imgBririlin;

		internal static bririlin.unity.ui.Image imgDataIcon;

		internal static bririlin.unity.ui.Image imgCursorNo;

		internal static bririlin.unity.ui.Image[] imgAnimal;

		internal static bririlin.unity.ui.Image imgDestruct;

		internal static bririlin.unity.ui.Image imgGariben;

		internal static bririlin.unity.ui.Image imgFuki;

		internal static bririlin.unity.ui.Image imgFuki2;

		internal static bririlin.unity.ui.Image imgFloorEdge;

		/// <summary>
		/// Public, unlike the image handles around it, so any code that can see GameForm can read
		/// or replace GameForm.imgMain.
		/// </summary>
		public static bririlin.unity.ui.Image imgMain;

		internal static bririlin.unity.ui.Image imgNum;

		internal static bririlin.unity.ui.Image imgHeart;

		internal static bririlin.unity.ui.Image[] imgHuman;

		internal static bririlin.unity.ui.Image imgInterface;

		internal static bririlin.unity.ui.Image imgInterface2;

		internal static bririlin.unity.ui.Image imgItem;

		internal static bririlin.unity.ui.Image imgKouzi;

		internal static bririlin.unity.ui.Image imgFire;

		internal static bririlin.unity.ui.Image imgFence;

		internal static bririlin.unity.ui.Image imgYorokobi;

		internal static bririlin.unity.ui.Image[] imgRoad;

		internal static bririlin.unity.ui.Image[] imgBill;

		internal static bririlin.unity.ui.Image[] imgFace;

		internal static bririlin.unity.ui.Image[] imgBody;

		internal static bririlin.unity.ui.Image[] imgBodyOp;

		internal static bririlin.unity.ui.Image imgBodyFish;

		internal static bririlin.unity.ui.Image imgBodyBoat;

		internal static bririlin.unity.ui.Image imgSeason;

		internal static bririlin.unity.ui.Image imgSeasonB;

		internal static bririlin.unity.ui.Image[] imgEvent;

		internal static bririlin.unity.ui.Image imgGrass;

		/// <summary>
		/// Starts a chain of offsets in which each block begins where the previous one ends, given
		/// by a start field plus a Max count. Traced through the chain: DDAnimal is 0, DDBill 15,
		/// DDBody 38, DDBodyOp 286, DDDestruct 312, DDEvent 313 and DDFace 326. Static initializers
		/// run in the order they are written, so a field that refers to a later static readonly
		/// field reads 0 instead of its intended value. Each field must therefore stay below the
		/// fields it depends on.
		/// </summary>
		internal static readonly int DDAnimal = 0;

		internal static readonly int DDAnimalMax = 15;

		internal static readonly int DDBill = DDAnimal + DDAnimalMax;

		internal static readonly int DDBillMax = 23;

		/// <summary>
		/// DDBodyMax is the largest block in the chain at 248 entries, so DDBodyOp lands at 38 +
		/// 248 = 286. Changing any Max value shifts every offset after it.
		/// </summary>
		internal static readonly int DDBody = DDBill + DDBillMax;

		internal static readonly int DDBodyMax = 248;

		internal static readonly int DDBodyOp = DDBody + DDBodyMax;

		internal static readonly int DDBodyOpMax = 26;

		internal static readonly int DDDestruct = DDBodyOp + DDBodyOpMax;

		internal static readonly int DDEvent = DDDestruct + 1;

		internal static readonly int DDEventMax = 13;

		internal static readonly int DDFace = DDEvent + DDEventMax;

		/// <summary>
		/// DDFaceMax is declared further down but is a const, so it is a compile-time value and the
		/// sum is 326 + 3 = 329 whatever the declaration order. Turned into a static readonly
		/// field, it would read as 0 here and give 326.
		/// </summary>
		internal static readonly int DDFence = DDFace + GameForm.DDFaceMax;

		internal static readonly int DDFukidasi = DDFence + 1;

		/// <summary>
		/// Single-entry blocks add 1 each: DDFence is 329, DDFukidasi 330 and DDHome 331. DDHomeMax
		/// of 10 then puts DDInterface at 341, DDMain at 342 and DDRoad at 343.
		/// </summary>
		internal static readonly int DDHome = DDFukidasi + 1;

		internal static readonly int DDHomeMax = 10;

		internal static readonly int DDInterface = DDHome + DDHomeMax;

		internal static readonly int DDMain = DDInterface + 1;

		internal static readonly int DDRoad = DDMain + 1;

		internal static readonly int DDRoadMax = 23;

		/// <summary>
		/// With DDRoadMax at 23, DDRoadOp1 is 343 + 23 = 366, followed by 367 and 368 for the other
		/// two.
		/// </summary>
		internal static readonly int DDRoadOp1 = DDRoad + DDRoadMax;

		internal static readonly int DDRoadOp2 = DDRoadOp1 + 1;

		internal static readonly int DDRoadOp3 = DDRoadOp2 + 1;

		/// <summary>
		/// From here each field is the previous one plus 1: DDSeason 369, DDSysNumber 370, DDTitle
		/// 371, DDSoundS 372, DDBGM 373, DDSE 374, DDTEXT 375, DDParaData 376 and DDTargetData 377,
		/// the last offset in the chain.
		/// </summary>
		internal static readonly int DDSeason = DDRoadOp3 + 1;

		internal static readonly int DDSysNumber = DDSeason + 1;

		internal static readonly int DDTitle = DDSysNumber + 1;

		internal static readonly int DDSoundS = DDTitle + 1;

		internal static readonly int DDBGM = DDSoundS + 1;

		internal static readonly int DDSE = DDBGM + 1;

		internal static readonly int DDTEXT = DDSE + 1;

		internal static readonly int DDParaData = DDTEXT + 1;

		internal static readonly int DDTargetData = DDParaData + 1;

		/// <summary>
		/// The only const in the chain. As a const it can appear in switch case labels and
		/// attribute arguments, which the static readonly offsets above cannot.
		/// </summary>
		internal const int DDFaceMax = 3;

		/// <summary>
		/// Static debug ints set to 0 explicitly, which matches the int default. Being static, they
		/// keep any value written to them across forms.
		/// </summary>
		internal static int DebugBodyIndex = 0;

		internal static int DebugFaceIndex = 0;

		internal static int DebugScrollBar = 0;

		internal static int DebugVisNumber = 0;

		internal static int DebugVisSyurui = 0;

		internal static int DebugHumanDirec = 0;

		internal static int DebugHumanAlpha = 0;

		internal static int DebugVisKage = 0;

		internal static int DebugTitle = 0;

		internal static int DebugTerminate = 0;

		internal static int DebugCode = 0;

		internal static int DebugSubCode = 0;

		internal static int DebugBackForm = 0;

		internal static int DebugEventX = 0;

		internal static int DebugZyugyoX = 0;

		internal static int DebugEventStartX = 0;

		internal static int DebugFormY = 0;

		internal static int DebugStatusY = 0;

		internal static int DebugZougakuX = 0;

		internal static int DebugEmulator = 0;

		internal static int DebugSave = 0;

		internal static int DebugObjecDraw = 0;

		/// <summary>
		/// These debug fields have no initializer and start at 0. DebugMode and DM_On are int
		/// arrays that stay null until created.
		/// </summary>
		internal static int DebugDrawFlag;

		internal static int DebugAlphaDraw;

		internal static int DebugDCopyMode;

		internal static int DebugHumanPataX;

		internal static int DebugHumanPataY;

		internal static int[] DebugMode;

		internal static int[] DM_On;

		/// <summary>
		/// Set to 0 explicitly and static, so one mode value covers all forms.
		/// </summary>
		internal static int OffScreenMode = 0;

		/// <summary>
		/// Two groups under the Fukidasi and Fuki prefixes. The first uses int elements; the second
		/// mostly uses short elements limited to -32768 to 32767, with strings in FukiText. FukiMax
		/// is a plain int kept apart from the arrays, so code that uses it as a bound has to keep
		/// it no larger than their allocated lengths.
		/// </summary>
		internal static int[] FukidasiCX;

		internal static int[] FukidasiCY;

		internal static int[] FukidasiWX;

		internal static int FukiMax;

		internal static int DebugFuki_;

		internal static string[] FukiText;

		internal static short[] FukiRed;

		internal static short[] FukiCX;

		internal static short[] FukiCY;

		internal static short[] FukiWX;

		internal static short[] FukiWY;

		internal static short[] FukiZX;

		internal static short[] FukiZY;

		internal static short[] FukiZWX;

		internal static int[] BodySeibetu;

		internal static int[] BodySyurui;

		internal static int[] AroundX;

		internal static int[] AroundY;

		internal static int[] WalkAnime;

		/// <summary>
		/// Starts at 0, while BodyFace is a jagged short array left null. The rows of a jagged
		/// array are allocated one by one and may differ in length.
		/// </summary>
		internal static int BodyFaceMax = 0;

		internal static short[][] BodyFace;

		internal static int[] ClearMax;

		internal static int[] ClearPoint;

		internal static int ClearPointTotal;

		/// <summary>
		/// Seven attributes are declared as separate arrays: text, color, icon, anime, time, mode
		/// and no-sound. Nothing here links their lengths, so an entry exists only where all seven
		/// arrays have been allocated large enough for its index.
		/// </summary>
		internal static string[] MessageText;

		internal static int[] MessageColor;

		internal static int[] MessageIcon;

		internal static int[] MessageAnime;

		internal static int[] MessageTime;

		internal static int[] MessageMode;

		internal static int[] MessageNoSound;

		/// <summary>
		/// Repeats the same seven attributes as the Message arrays above, but as single scalar
		/// fields rather than arrays, so it can hold one entry at a time.
		/// </summary>
		internal static string MessageWaitText;

		internal static int MessageWaitColor;

		internal static int MessageWaitIcon;

		internal static int MessageWaitAnime;

		internal static int MessageWaitTime;

		internal static int MessageWaitMode;

		internal static int MessageWaitNoSound;

		internal static int ReportTime;

		internal static int ReportDay;

		internal static int ReportMode;

		internal static int ReportShikin;

		/// <summary>
		/// ReportPoint and ReportMaxPoint use short elements, and ReportShikin is an int, narrower
		/// than the long Shikin property. Copying Shikin into ReportShikin would need an explicit
		/// cast and would lose anything outside the int range.
		/// </summary>
		internal static short[] ReportPoint;

		internal static short[] ReportMaxPoint;

		internal static sbyte[] ReportMaxOn;

		internal static string TargetBoxText;

		internal static int TargetBoxColor;

		internal static int TargetBoxIcon;

		internal static int TargetBoxTime;

		internal static string[] KirokuName;

		internal static long[] KirokuSuzi;

		internal static sbyte[] KirokuTouroku;

		internal static int PanelMode = 0;

		internal static int KeyAnimeT = 0;

		internal static int KeyNext107 = 0;

		internal static int[] KeyOnFlag;

		internal static int[] KeyOnNumFlag;

		/// <summary>
		/// These two strings start as the empty literal, while SoftLabelTemp1 and SoftLabelTemp2
		/// start null. Reading Length works on the first pair from the start but throws
		/// NullReferenceException on the second pair until it is assigned.
		/// </summary>
		internal static string SoftLabel1 = "";

		internal static string SoftLabel2 = "";

		internal static string SoftLabelTemp1;

		internal static string SoftLabelTemp2;

		/// <summary>
		/// Private table of 25 pairs of ints, reachable only from GameForm code. Every row has
		/// exactly two entries, so 0 and 1 are the only valid column indexes. Row 0 is {0, 2} and
		/// row 24 is {33, 34}. The readonly modifier fixes only the outer reference, so rows and
		/// values stay writable.
		/// </summary>
		private static readonly int[][] softLabels_ = new int[][]
		{
			new int[]
			{
				0,
				2
			},
			new int[]
			{
				3,
				4
			},
			new int[]
			{
				5,
				6
			},
			new int[]
			{
				7,
				6
			},
			new int[]
			{
				8,
				9
			},
			new int[]
			{
				10,
				11
			},
			new int[]
			{
				13,
				11
			},
			new int[]
			{
				10,
				14
			},
			new int[]
			{
				12,
				2
			},
			new int[]
			{
				13,
				6
			},
			new int[]
			{
				16,
				6
			},
			new int[]
			{
				10,
				17
			},
			new int[]
			{
				18,
				4
			},
			new int[]
			{
				19,
				0
			},
			new int[]
			{
				20,
				0
			},
			new int[]
			{
				21,
				2
			},
			new int[]
			{
				22,
				0
			},
			new int[]
			{
				23,
				0
			},
			new int[]
			{
				24,
				25
			},
			new int[]
			{
				26,
				2
			},
			new int[]
			{
				27,
				0
			},
			new int[]
			{
				28,
				0
			},
			new int[]
			{
				29,
				30
			},
			new int[]
			{
				31,
				32
			},
			new int[]
			{
				33,
				34
			}
		};

		/// <summary>
		/// FormTime has no initializer, while FormTime2 and FormUnload are set to 0. The effect is
		/// the same, since static ints start at 0.
		/// </summary>
		internal static int FormTime;

		internal static int FormTime2 = 0;

		internal static int FormUnload = 0;

		/// <summary>
		/// Public static field, so any code that can see GameForm can read or overwrite it directly
		/// without going through a property.
		/// </summary>
		public static int TimeDay;

		internal static int GameClear;

		internal static int TimeFirstDay;

		internal static int GameEndYear;

		internal static int GameSeason;

		internal static int SeasonGraph;

		internal static int SetFaceIndex;

		internal static int[] SetSeifukuIndex;

		internal static int[] SetNextSeiTemp;

		internal static int[] SetNextSeifuku;

		internal static string[] ZyuminNewName;

		internal static int SchoolGakunenMax = 0;

		/// <summary>
		/// Public and null by default, unlike the internal fields around it. Reading its Length
		/// before assignment throws.
		/// </summary>
		public static string SchoolName;

		internal static sbyte[] SchoolSeitoMax;

		internal static sbyte[] SchoolClassMax;

		/// <summary>
		/// A single sbyte limited to -128 to 127, declared between sbyte arrays of the same prefix.
		/// </summary>
		internal static sbyte SchoolStar;

		internal static int SchoolHakkenDream;

		internal static int SchoolGoukeiGakka = 0;

		internal static int SchoolSenmonMax;

		internal static int SchoolSisetuMax;

		internal static int SchoolBukatuMax;

		internal static int SchoolCouple;

		internal static int SchoolSeisyunMax;

		internal static int SchoolMakeItem;

		internal static int HenkaMode;

		internal static int HenkaBackForm;

		/// <summary>
		/// Seven rows. Rows 0 and 1 contain only {0}, so any column index other than 0 throws
		/// there. Rows 2 to 6 each hold five values in ascending order. The rows are not centred
		/// alike: row 3, {-1, 0, 0, 1, 2}, averages 0.4, while row 4, {-3, -2, -1, 0, 1}, averages
		/// -1.
		/// </summary>
		internal static int[][] NinkiHenka = new int[][]
		{
			new int[]
			{
				0
			},
			new int[]
			{
				0
			},
			new int[]
			{
				-2,
				-1,
				0,
				1,
				2
			},
			new int[]
			{
				-1,
				0,
				0,
				1,
				2
			},
			new int[]
			{
				-3,
				-2,
				-1,
				0,
				1
			},
			new int[]
			{
				-2,
				-1,
				0,
				0,
				1
			},
			new int[]
			{
				-1,
				0,
				0,
				0,
				1
			}
		};

		/// <summary>
		/// A short starting at 0. SchoolNinki beside it is a jagged short array, null until
		/// allocated.
		/// </summary>
		internal static short SchoolKakoNinki = 0;

		internal static short[][] SchoolNinki;

		internal static sbyte[] SchoolCar;

		internal static sbyte[] SchoolAction;

		internal static sbyte SchoolSingakuPer;

		internal static short SchoolFireMax;

		internal static string[] StarName;

		internal static int SeifukuHiyou;

		internal static sbyte[][] SeifukuGraph;

		internal static sbyte[][] SeifukuKigae;

		internal static sbyte[][] SeifukuEnabled;

		internal static short[] SchoolSeiseki;

		internal static short[][] SchoolKamokuTest;

		internal static short[] SchoolRank;

		internal static int SchoolMaxRank = 0;

		internal static int SchoolZenkaiRank = 0;

		internal static int SchoolKenMax = 0;

		internal static int SchoolBoy;

		internal static int SchoolSotugyoMax = 0;

		internal static int SchoolZenkaiGokakuPer = 0;

		internal static int[] SchoolData;

		internal static int[][] SchoolSeibetu;

		internal static int[] SchoolHumanMax;

		/// <summary>
		/// String arrays under several prefixes, all null until assigned. Their elements are null
		/// as well when the arrays are first created.
		/// </summary>
		internal static string[] ActionName;

		internal static string[] CarName;

		internal static int KamokuIndex;

		internal static string[] KamokuName;

		internal static string[] SeikakuName;

		internal static int[] KenkyuPoint;

		internal static int[] KenkyuZenkaiPoint;

		internal static int[] KenkyuRefPoint;

		internal static string[] KenkyuString;

		/// <summary>
		/// Each Max or ListMax int here sits beside arrays of the same prefix. It starts at 0 while
		/// the arrays start null, so a loop bounded by a Max of 0 runs no iterations and never
		/// touches the null arrays.
		/// </summary>
		internal static int CalenListMax;

		internal static int CalenIndex;

		internal static int[] CalenList;

		internal static int[] CalenGyouziPoint;

		internal static sbyte[] CalenEnabled;

		internal static sbyte[] CalenDay;

		internal static sbyte[] CalenRest;

		internal static int GyouziMax;

		internal static int GyouziIndex;

		internal static int[] GyouziPoint;

		internal static int[] GyouziPointIndex;

		internal static string[] GyouziName;

		internal static int[] GyouziScene;

		internal static int[] GyouziDay;

		internal static int[] GyouziYusen;

		internal static int[] GyouziGraph;

		internal static int ZyugyoMax;

		internal static int ZyugyoZikkoIndex;

		internal static int ZyugyoZikkoHuman;

		internal static int ZyugyoZenkaiKamoku;

		internal static int ZyugyoIndex;

		internal static int[] ZyugyoPoint;

		internal static int[] ZyugyoPointIndex;

		internal static string[] ZyugyoName;

		internal static string[] ZyugyoMemo;

		internal static sbyte[] ZyugyoEnabled;

		internal static int[] ZyugyoKaisai;

		internal static sbyte[] ZyugyoSyurui;

		internal static sbyte[] ZyugyoRank;

		internal static sbyte[] ZyugyoScene;

		internal static sbyte[] ZyugyoGraph;

		internal static sbyte[] ZyugyoKigae;

		internal static int[] ZyugyoHiyou;

		internal static int[] ZyugyoTimeMax;

		internal static sbyte[] ZyugyoAction;

		internal static int[] ZyugyoKenkyuIndex;

		internal static int[] ZyugyoKenkyuPoint;

		internal static short[][] ZyugyoKamokuUp;

		internal static short[][] ZyugyoKamokuLow;

		internal static short[][] ZyugyoKamokuMax;

		internal static int[] ZyugyoUpKenkyu;

		internal static int[] ZyugyoUpTime;

		internal static int ChosenIndex;

		internal static int KadaiMax = 0;

		internal static int KadaiChosenMax;

		internal static int KadaiIndex;

		internal static int KadaiSuccessOK;

		internal static int[] KadaiPoint;

		internal static int[] KadaiPointIndex;

		internal static string[][] KadaiName;

		internal static string[] KadaiMemo;

		internal static sbyte[] KadaiEnabled;

		internal static sbyte[] KadaiRank;

		internal static sbyte[] KadaiLevelNow;

		internal static sbyte[] KadaiLevelMax;

		internal static sbyte[] KadaiGraph;

		internal static int[] KadaiScene;

		internal static int[] KadaiHiyou;

		internal static int[] KadaiSippaiIndex;

		internal static int[][] KadaiUpGessya;

		internal static short[][][] KadaiUpPara;

		internal static short[][][] KadaiKamoku;

		/// <summary>
		/// HyogoMax and HyogoIndex are set to 0 explicitly, which matches the default used by the
		/// neighbouring prefixes.
		/// </summary>
		internal static int HyogoMax = 0;

		internal static int HyogoIndex = 0;

		internal static int[] HyogoPoint;

		internal static int[] HyogoPointIndex;

		internal static string[] HyogoName;

		internal static sbyte[] HyogoEnabled;

		internal static int[] HyogoHiyou;

		internal static int GakuenMode;

		internal static int GakuenTeacherMode;

		internal static int GakuenKoumonMax;

		internal static short[] GakuenKoumonBill;

		internal static int[] GakuenTime;

		internal static int[] GakuenTeacherTime;

		internal static int[] GakuenMonth;

		internal static int GakuenSeason;

		internal static int[] GakuenFukiTalk;

		internal static int GakuenDayTimeNow;

		internal static int GakuenDayTimeFirst;

		internal static int GakuenDayTimeMax;

		internal static int GakuenBillKoumon;

		internal static int GakuenBillTeacher;

		internal static int NewsDay;

		internal static string NewsTitle;

		internal static int NewsMode;

		internal static int NewsNextMode;

		internal static int NexsNextShikin;

		internal static int NexsNextShikinMode;

		internal static int KaiwaMax;

		internal static int KaiwaTime;

		internal static int KaiwaPage;

		internal static int KaiwaFaceG;

		internal static int KaiwaBodyG;

		internal static int KaiwaMoforiForm;

		internal static int KaiwaNextAction;

		internal static int KaiwaNextNews;

		internal static int KaiwaNextShikin;

		internal static int KaiwaNextShikinMode;

		internal static int KaiwaNextKenkyu;

		internal static int KaiwaNextKenkyuMode;

		internal static string KaiwaName;

		internal static string[] KaiwaLine;

		/// <summary>
		/// Time1 has no initializer, and Time2 to Time7 are set to 0L explicitly. All seven are
		/// longs and all start at 0.
		/// </summary>
		internal static long Time1;

		internal static long Time2 = 0L;

		internal static long Time3 = 0L;

		internal static long Time4 = 0L;

		internal static long Time5 = 0L;

		internal static long Time6 = 0L;

		internal static long Time7 = 0L;

		/// <summary>
		/// Three int arrays left null here, with narrower elements than the long Time fields above.
		/// </summary>
		internal static int[] DTime2;

		internal static int[] DTime3;

		internal static int[] DTime4;

		/// <summary>
		/// Three slots, each set to -1, a value outside every array index range, so it cannot equal
		/// any valid index.
		/// </summary>
		internal static int[] SoundZenkai = new int[]
		{
			-1,
			-1,
			-1
		};

		/// <summary>
		/// Three slots, each set to 5, matching the length of SoundZenkai. Both arrays are static
		/// and shared by every form.
		/// </summary>
		internal static int[] SoundVolume = new int[]
		{
			5,
			5,
			5
		};

		internal static int SetDrawAlpha;

		internal static int SetDrawWall;

		internal static int PointingDevicePower;

		internal static int SoundBGM;

		/// <summary>
		/// Starts at -1, while SoundBGM starts at 0 by default and SoundOffBGM at 0 explicitly, so
		/// SoundNextBGM and SoundBGM start out unequal.
		/// </summary>
		internal static int SoundNextBGM = -1;

		internal static int SoundOffBGM = 0;

		internal static string[] SlotName;

		internal static int[] SlotTimeDay;

		internal static int PreLoadSlot;

		internal static int KirokuLoad;

		internal static int KidouKaisuu;

		internal static int KidouAnime;

		internal static int SaveNowLoad;

		internal static int KenkyuMode;

		internal static int KenkyuIndex;

		internal static int KenkyuNow;

		internal static int KenkyuMax;

		internal static int KenkyuListMax;

		internal static int[] KenkyuListMode;

		internal static int[] KenkyuListIndex;

		internal static int[][] KenkyuPara;

		internal static int YoubouMax;

		internal static int[] YoubouEnabled;

		internal static int[] YoubouPoint;

		internal static int[] YoubouPointIndex;

		internal static int[] YoubouHiyou;

		internal static int[][] YoubouPara;

		internal static int[] YoubouKekkaMode;

		internal static int[] YoubouKekkaIndex;

		internal static int[] YoubouKekkaData;

		internal static int ItemMakeIndex;

		internal static int ItemMakeNow;

		internal static int ItemMakeMax;

		internal static int HelpX;

		internal static short[] HelpTalk;

		internal static short[] NewsTalk;

		internal static int[] EventCall;

		internal static sbyte[] EventDayCall;

		internal static sbyte[] EventMonthCall;

		internal static sbyte[] EventYearCall;

		internal static sbyte[] TenkoList;

		internal static int SenmonMode;

		internal static int SenmonListMax;

		internal static int[] SenmonList;

		internal static short[] SenmonPointList;

		internal static int SenmonMax;

		internal static int[] SenmonPoint;

		internal static int[] SenmonPointIndex;

		internal static string[] SenmonName;

		internal static int[][] SenmonUpKenkyu;

		internal static int[][] SenmonUpSeikaku;

		internal static sbyte[] SenmonEnabled;

		internal static sbyte[][] SenmonKentikuP;

		internal static string[] YasumiName;

		internal static string[] GakkiName;

		internal static int EventSeitoMax;

		internal static int[] EventSeitoHuman;

		internal static int EventSuzi;

		internal static int EventSuzi2;

		internal static int EventMax;

		internal static short[] EventMode;

		internal static int[] EventTemp;

		internal static int[] EventTemp2;

		internal static int EventModoriForm;

		internal static int EventTextTime;

		internal static int EventNextGraph;

		internal static int EventNextShikin;

		internal static int EventNextShikinMode;

		internal static int EventNextLoad;

		internal static int EventActionMode;

		internal static int EventHuman;

		internal static int EventFuki = 0;

		internal static int EventYesNo;

		internal static int EventObjecMode;

		internal static string EventCaption;

		internal static int EventJumpPower = 0;

		internal static int EventJumpY = 0;

		internal static int EventGraphic;

		internal static int EventStringCenter = 0;

		internal static int[] EventGraphAnime;

		internal static int EventGraphMode;

		internal static int EventAnimaIndex;

		internal static int EventTargetHuman;

		internal static int EventSuccess;

		internal static int EventAnime;

		internal static int EventAnimeMode;

		internal static int EventTime;

		internal static int EventChinpan;

		/// <summary>
		/// Has no backing field. The getter reads element 0 of the lngs array in the save data of
		/// the AppData singleton, and the setter writes that same element, so the value follows
		/// whatever save_ the singleton holds at the time. Each access calls GetInstance() again,
		/// so Shikin += 5 makes two calls, one to read and one to write.
		/// </summary>
		public static long Shikin { get { return main.AppData.GetInstance().save_.lngs[0]; } set { main.AppData.GetInstance().save_.lngs[0] = value; } }

		/// <summary>
		/// A plain static long, separate from the saved value behind Shikin. Copying Shikin into it
		/// gives an independent snapshot that later writes to Shikin leave unchanged.
		/// </summary>
		internal static long ZenkaiShikin;

		/// <summary>
		/// Three-level jagged int array, null until allocated. Each level has to be created
		/// separately before an element can be read.
		/// </summary>
		internal static int[][][] SyusiList;

		/// <summary>
		/// Static input counters. KeyFlag, KeyTime and KeyPointerPower are set to 0 explicitly, the
		/// rest rely on the default, and KeyDown is a null int array.
		/// </summary>
		internal static int KeyFlag = 0;

		internal static int KeyTime = 0;

		internal static int KeyPointerPower = 0;

		internal static int KeyPress;

		internal static int KeyRunOK;

		internal static int[] KeyDown;

		internal static bririlin.unity.ui.Font font;

		internal static int GameStart;

		internal static int GameInstall;

		internal static int GameDownload;

		internal static int NewGameSet;

		/// <summary>
		/// Static readonly ints are fixed after static initialization but, unlike const, are read
		/// at run time. ScratchpadSave is 0, GameDataSizeWidth 8 and ImageSizeWidth 16, so
		/// ImageSizeWidth is twice GameDataSizeWidth.
		/// </summary>
		internal static readonly int ScratchpadSave = 0;

		internal static readonly int GameDataSizeWidth = 8;

		internal static readonly int ImageSizeWidth = 16;

		/// <summary>
		/// ImageSizeMax, ImageSizeTotal and DDCount start at 0, and ImageSizePos and ImageSize are
		/// null int arrays.
		/// </summary>
		internal static int ImageSizeMax;

		internal static int ImageSizeTotal;

		internal static int[] ImageSizePos;

		internal static int[] ImageSize;

		internal static int DDCount;

		internal static int TimeBarTime;

		internal static string TimeBarString;

		internal static int MapDrawFlag;

		/// <summary>
		/// CameraX and CameraY are set to 0 explicitly, while CameraZenkaiX and CameraZenkaiY rely
		/// on the default 0, so all four start equal.
		/// </summary>
		internal static int CameraX = 0;

		internal static int CameraY = 0;

		internal static int CameraZenkaiX;

		internal static int CameraZenkaiY;

		internal static int DisplayX;

		internal static int DisplayY = 0;

		internal static int BombTime;

		internal static int BombKatati;

		internal static int BombX;

		internal static int BombY;

		internal static int PointX;

		internal static int PointY;

		internal static int PointerMode;

		internal static int PointerIndex;

		internal static int PointerTime;

		internal static int PointerX;

		internal static int PointerY;

		internal static int PointerZenkaiX;

		internal static int PointerZenkaiY;

		internal static int PointerTimeHuman;

		internal static int PointerHuman;

		internal static int PointerBill;

		internal static int HosokuTime;

		internal static int HosokuSX;

		internal static int HosokuSY;

		internal static int HosokuGX;

		internal static int HosokuGY;

		/// <summary>
		/// MapMaxX and MapMaxY start at 0. The map arrays below are jagged, so each row is a
		/// separate array and rows may differ in length.
		/// </summary>
		internal static int MapMaxX;

		internal static int MapMaxY;

		/// <summary>
		/// MapIndex and MapTakasa hold sbyte values from -128 to 127, while MapData uses short
		/// values up to 32767.
		/// </summary>
		internal static sbyte[][] MapIndex;

		internal static short[][] MapData;

		internal static sbyte[][] MapTakasa;

		/// <summary>
		/// Set to 0 explicitly. TTakasa next to it is an sbyte jagged array with the same element
		/// type as MapTakasa.
		/// </summary>
		internal static int TTakaOK = 0;

		internal static sbyte[][] TTakasa;

		/// <summary>
		/// Takasa arrays come in four sets: plain, My, My2 and My3. The last three each have WY,
		/// CX, CY and ZY, while the plain set has WY, CY and ZY but no CX array.
		/// </summary>
		internal static int[] TakasaWY;

		internal static int[] TakasaCY;

		internal static int[] TakasaZY;

		internal static int[] TakasaMyWY;

		internal static int[] TakasaMyCX;

		internal static int[] TakasaMyCY;

		internal static int[] TakasaMyZY;

		internal static int[] TakasaMy2WY;

		internal static int[] TakasaMy2CX;

		internal static int[] TakasaMy2CY;

		internal static int[] TakasaMy2ZY;

		internal static int[] TakasaMy3WY;

		internal static int[] TakasaMy3CX;

		internal static int[] TakasaMy3CY;

		internal static int[] TakasaMy3ZY;

		/// <summary>
		/// KentikuStep and KentikuMax are set to 0 explicitly. The Kentiku arrays below mix sbyte,
		/// short and int elements, so a value that fits one may not fit another; for example, 200
		/// fits KentikuPoint but not KentikuLevel.
		/// </summary>
		internal static int KentikuStep = 0;

		internal static int KentikuHanten;

		internal static int KentikuX;

		internal static int KentikuY;

		internal static int KentikuX2;

		internal static int KentikuY2;

		internal static int KentikuIndex;

		internal static int KentikuAddLevel;

		internal static int AdKenPoint;

		internal static int AdKenMax;

		internal static int KentikuMax = 0;

		internal static string[] KentikuName;

		internal static string[] KentikuMemo;

		internal static sbyte[] KentikuPointIndex;

		internal static sbyte[] KentikuLevel;

		internal static sbyte[] KentikuEnabled;

		internal static sbyte[] KentikuBillMax;

		internal static short[] KentikuNumber;

		internal static int[] KentikuPoint;

		internal static int[] KentikuHiyou;

		internal static sbyte[] KentikuFormX;

		internal static int[] KentikuGraph;

		/// <summary>
		/// KentikuHX and KentikuHY are public, unlike the other Kentiku arrays, so any code that
		/// can see GameForm can reach them.
		/// </summary>
		public static int[] KentikuHX;

		public static int[] KentikuHY;

		internal static int[] KentikuZX;

		internal static int[] KentikuZY;

		internal static int[] KentikuSY;

		internal static sbyte[] KentikuKatati;

		internal static sbyte[] KentikuInMax;

		internal static int[] KentikuKouziTime;

		internal static int[] KentikuActionMax;

		internal static sbyte[] KentikuMode;

		internal static sbyte[] KentikuBarY;

		internal static int[] KentikuIzihi;

		internal static int[] KentikuRieki;

		internal static int[] KentikuRaikyaku;

		internal static int[] KentikuSyukaku;

		internal static int[] KentikuUse;

		internal static sbyte[] KentikuKoumoku;

		internal static int[] KentikuPointMax;

		internal static int[][] KentikuHanbai;

		internal static int[][] KentikuSeichoMax;

		internal static int[][] KentikuLvUpRaikyaku;

		internal static int[][] KentikuFire;

		internal static sbyte[][] KentikuNinki;

		internal static short[][] KentikuShort;

		/// <summary>
		/// Three-level jagged arrays. Each inner level is allocated separately and stays null until
		/// then.
		/// </summary>
		internal static sbyte[][][] KentikuKenkyu;

		internal static short[][][] KentikuSeikaku;

		/// <summary>
		/// Set to 0 explicitly. Its short arrays below are null until allocated.
		/// </summary>
		internal static int KenPlusMax = 0;

		internal static short[] KenPlusPoint;

		internal static short[] KenPlusX;

		internal static short[] KenPlusY;

		internal static short[] KenPlusCX;

		internal static short[] KenPlusCY;

		internal static short[] KenPlusWX;

		internal static short[] KenPlusWY;

		internal static short[] KenPlusSY;

		internal static int NextKensakuLong;

		internal static int NextChokusenLong;

		internal static int BillMax;

		internal static int BillIndex;

		internal static sbyte[] BillEnabled;

		internal static string[] BillName;

		internal static sbyte[] BillPointX;

		internal static sbyte[] BillPointY;

		internal static int[] BillTime;

		internal static short[] BillNumber;

		internal static short[] BillKentiku;

		internal static short[] BillObjec;

		internal static sbyte[] BillPlantStep;

		internal static sbyte[] BillPlantIndex;

		internal static sbyte[][] BillPlantKakoIndex;

		internal static int[][] BillPlantKakoNedan;

		internal static short[] BillPlantTime;

		internal static int[] BillPlantNedan;

		internal static int[] BillPlantMost;

		internal static short[][] BillHuman;

		internal static sbyte[] BillKouzi;

		internal static short[] BillWaitMax;

		internal static short[] BillRaikyaku;

		internal static sbyte[] BillBukatu;

		internal static sbyte[] BillMast;

		internal static sbyte[] BillPlusObjecMax;

		internal static short[][] BillPlusObjec;

		internal static short[] BillGraph;

		internal static short[] BillSeichoNow;

		internal static short[] BillSeichoMax;

		internal static short[] BillZenkaiSeisyun;

		internal static sbyte[] BillInNow;

		internal static sbyte[] BillInMax;

		internal static short[] BillDayTeacher;

		internal static sbyte[] BillClass;

		internal static short[][] BillGoBack;

		internal static sbyte[] BillKaburi;

		internal static sbyte[][] BillSenmon;

		/// <summary>
		/// Short and sbyte arrays under the Kaisha prefix. KaishaPList is jagged, so each inner
		/// list has its own length.
		/// </summary>
		internal static short[] KaishaPListMax;

		internal static sbyte[] KaishaPListNew;

		internal static short[][] KaishaPList;

		internal static int PlantMax;

		internal static int PlantIndex;

		internal static string[] PlantName;

		internal static int[] PlantPoint;

		internal static int[] PlantPointIndex;

		internal static sbyte[] PlantEnabled;

		internal static sbyte[] PlantGraph;

		internal static int[] PlantNedan;

		internal static int PlantOKListMax;

		internal static int[] PlantOKList;

		internal static int BukatuMax;

		internal static int BukatuIndex;

		internal static int BukatuChart;

		internal static string[] BukatuName;

		internal static string[] BukatuMemo;

		internal static int[] BukatuPoint;

		internal static int[] BukatuIcon;

		internal static int[] BukatuPointIndex;

		internal static int[] BukatuHiyou;

		internal static int[] BukatuKikan;

		internal static int[][] BukatuPara;

		internal static sbyte[] BukatuEnabled;

		internal static short[] BukatuMaxChart;

		internal static short[][] BukatuNeedPara;

		internal static int ItemMax;

		internal static int ItemIndex;

		internal static int ItemKoukaFuki;

		internal static int ItemHuman;

		internal static int ItemKokuhakuHuman;

		internal static int ItemBill;

		internal static string[] ItemName;

		internal static string[] ItemMemo;

		internal static int[] ItemPoint;

		internal static int[] ItemPointIndex;

		internal static sbyte[] ItemEnabled;

		internal static sbyte[] ItemHave;

		internal static sbyte[] ItemStar;

		internal static int[][] ItemKenkyu;

		internal static int DreamMax;

		internal static int DreamIndex;

		internal static string[] DreamName;

		internal static int[] DreamPoint;

		internal static int[] DreamPointIndex;

		internal static int[] DreamPointMax;

		internal static sbyte[] DreamEnabled;

		internal static short[] DreamOB;

		internal static short[] DreamZyumin;

		internal static short[] DreamYearOB;

		internal static short[] DreamTempOB;

		internal static sbyte[] DreamHomeGraph;

		internal static sbyte[] DreamRank;

		internal static sbyte[] DreamSyurui;

		internal static sbyte[] DreamHard;

		internal static short[] DreamNenpo;

		internal static short[][] DreamHakkenPara;

		internal static short[] DreamSiken;

		internal static sbyte[] DreamFavoriteKamoku;

		internal static sbyte[] DreamFavoriteSiken;

		internal static int DreamGokakuMax;

		internal static int OfferMax;

		internal static int OfferIndex;

		internal static string[] OfferName;

		internal static int[] OfferPoint;

		internal static int[] OfferPointIndex;

		internal static sbyte[] OfferEnabled;

		internal static sbyte[] OfferSyurui;

		internal static int[] OfferHousyu;

		internal static sbyte[] OfferYasumi;

		internal static short[] OfferKentikuPoint;

		internal static short[] OfferKentikuUse;

		internal static int TypeMax = 0;

		internal static int TypeIndex = 0;

		internal static string[] TypeName;

		internal static int[] TypePoint;

		internal static int[] TypePointIndex;

		internal static sbyte[] TypeEnabled;

		internal static int TypeListMax;

		internal static sbyte[] TypeList;

		internal static int SisterMax;

		internal static int SisterIndex;

		internal static int SisterSuccess;

		internal static sbyte SisterGoDayNow;

		internal static sbyte SisterGoDayMax;

		internal static sbyte SisterGoIndex;

		internal static short SisterGoHuman;

		internal static sbyte SisterGoRndm100;

		internal static string[] SisterName;

		internal static string[] SisterMemo;

		internal static int[] SisterPoint;

		internal static int[] SisterPointIndex;

		internal static sbyte[] SisterEnabled;

		internal static sbyte[] SisterGraph;

		internal static sbyte[] SisterRank;

		internal static sbyte[] SisterSymHuman;

		internal static sbyte[] SisterFlag;

		internal static sbyte[] SisterStarNow;

		internal static sbyte[] SisterStarMax;

		/// <summary>
		/// ZyuminMax and ZyuminIndex start at 0. The Zyumin arrays mix string, sbyte, short and int
		/// element types, and several are jagged.
		/// </summary>
		internal static int ZyuminMax;

		internal static int ZyuminIndex;

		internal static int[] ZyuminPoint;

		internal static short[] ZyuminPointIndex;

		internal static string[] ZyuminName;

		internal static string[] ZyuminNameMoto;

		internal static string[] ZyuminFrom;

		internal static sbyte[] ZyuminWalkLong;

		internal static sbyte[] ZyuminEnabled;

		internal static sbyte[] ZyuminHuman;

		internal static sbyte[] ZyuminZikkaDream;

		internal static sbyte[] ZyuminSyurui;

		internal static sbyte[] ZyuminRank;

		internal static sbyte[] ZyuminNextYear;

		internal static sbyte[] ZyuminSeibetu;

		internal static sbyte[] ZyuminType;

		internal static sbyte[][] ZyuminSeikakuLevel;

		internal static int SenseiUpMax;

		internal static int[] SenseiUpPoint;

		internal static sbyte[][] SenseiLevelUpKenkyu;

		internal static short[][] ZyuminSeikakuMoto;

		internal static short[][] ZyuminSeikakuNow;

		internal static short[][] ZyuminParaNow;

		internal static sbyte[] ZyuminFace;

		internal static sbyte[] ZyuminBody;

		internal static int[] ZyuminKyuyo;

		internal static sbyte[][] ZyuminZenkaiZyuni;

		internal static sbyte[][] ZyuminTestTen;

		internal static short[][] ZyuminKamokuMoto;

		internal static short[][] ZyuminKamokuNow;

		internal static short[][] ZyuminKamokuUp;

		internal static short[][] ZyuminKamokuMax;

		internal static int MeetListMax;

		internal static short[] MeetList;

		internal static int MeetIndex;

		internal static sbyte[] MeetEnabled;

		internal static int[] MeetMode;

		internal static int[] MeetTime;

		internal static int[] MeetFirstTime;

		internal static int[] MeetHumanNow;

		internal static int[] MeetHumanMax;

		internal static short[][] MeetHumanNowList;

		internal static short[][] MeetHumanMaxList;

		internal static int[] MeetPointX;

		internal static int[] MeetPointY;

		internal static int[] MeetNextKigae;

		internal static int SceneMode;

		internal static int SceneGraph;

		internal static int SceneTime;

		internal static int SceneHome;

		internal static int SceneTimeNow;

		internal static int SceneTimeMax;

		internal static int SceneCount;

		internal static int SceneGokaku;

		internal static int SceneKouchoLeft;

		internal static int SceneKouchoRight;

		internal static int SceneHumanBack;

		internal static int SceneZenmenHumanY;

		internal static int SceneArchLeft;

		internal static int SceneArchRight;

		private static string SceneStringMemo;

		internal static int SceneStringMode;

		internal static int SceneStringTime;

		internal static int PanMax;

		internal static int PanMode;

		internal static int PanTime;

		internal static int[] PanX;

		internal static int[] PanY;

		internal static int[] PanMoveY;

		internal static int[] PanOK;

		internal static int PanHumanX;

		internal static int PanHumanY;

		internal static int PanGet;

		internal static int PanKakoMax;

		internal static int PanSpeed;

		internal static int PanJumpPower;

		internal static int PanJumpY;

		internal static int PanJumpOn;

		internal static int PanAnime;

		internal static int PanSceneX;

		internal static int PanStartX;

		internal static int PanGoalX;

		internal static int HumanSceneMax;

		internal static int[] HumanSceneX;

		internal static int[] HumanSceneY;

		internal static int[] HumanScenePX;

		internal static int[] HumanScenePY;

		internal static int[] HumanSceneFaceG;

		internal static int[] HumanSceneBodyG;

		internal static int[] HumanSceneMode;

		internal static int[] HumanSceneTime;

		internal static int[] HumanSceneFukiIndex;

		internal static int[] HumanSceneFukiY;

		internal static int[] HumanSceneFukiTime;

		internal static int[] HumanSceneFukiMode;

		internal static int[] HumanSceneFukiPlus;

		internal static int[] HumanSceneDegree;

		internal static int[] HumanSceneDirecAnime;

		internal static int[] HumanSceneAnime;

		internal static int[] HumanSceneWalk;

		internal static int[] HumanSceneHuman;

		internal static int[] HumanSceneSpot;

		internal static int[] HumanSceneSpeed;

		internal static int[] HumanSceneHeartTime;

		internal static int[][] HumanSceneUpTime;

		internal static int[] SceneSpot;

		internal static int HumanMax;

		internal static int HumanIndex;

		internal static sbyte[] HumanEnabled;

		/// <summary>
		/// Static readonly distances: HumanRange is 300, HumanWidthDistan 50 and
		/// HumanWidthNearDistan 25, which is half of HumanWidthDistan.
		/// </summary>
		internal static readonly int HumanRange = 300;

		internal static readonly int HumanWidthDistan = 50;

		internal static readonly int HumanWidthNearDistan = 25;

		internal static short[] HumanDegree;

		internal static short[] HumanWalkLong;

		internal static short[] HumanGoalLong;

		internal static int[] HumanTime;

		/// <summary>
		/// HumanFish is public, as are HumanAnime, HumanFireNow and HumanFace further down, while
		/// the other Human arrays are internal.
		/// </summary>
		public static sbyte[] HumanFish;

		internal static sbyte[] HumanActionMode;

		internal static short[] HumanActionTime;

		internal static sbyte[] HumanBillEnd;

		internal static short[] HumanStop;

		public static short[] HumanAnime;

		internal static sbyte[] HumanTempAnime;

		internal static sbyte[] HumanFriendMax;

		internal static sbyte[] HumanGoTime;

		internal static short[] HumanZenkaiX;

		internal static short[] HumanZenkaiY;

		internal static short[] HumanAyasiTime;

		/// <summary>
		/// HumanX and HumanY use short elements, so each holds values from -32768 to 32767.
		/// </summary>
		internal static short[] HumanX;

		internal static short[] HumanY;

		internal static short[] HumanHome;

		internal static short[] HumanBill;

		internal static sbyte[] HumanBillMode;

		internal static short[] HumanNextFuki;

		internal static short[] HumanGoKentiku;

		internal static sbyte[] HumanMode;

		internal static sbyte[] HumanCarIndex;

		internal static sbyte[] HumanCarYoyaku;

		internal static sbyte[] HumanCarCount;

		internal static sbyte[] HumanChangeTime;

		internal static sbyte[] HumanChangeCar;

		internal static sbyte[] HumanBukatu;

		internal static short[][] HumanAverageX;

		internal static short[][] HumanAverageY;

		internal static short[] HumanBackTime;

		internal static sbyte[] HumanStudyLock;

		public static sbyte[] HumanFireNow;

		internal static sbyte[] HumanBillWaitCount;

		internal static short[] HumanBillMax;

		internal static short[] HumanZyumin;

		public static sbyte[] HumanFace;

		internal static sbyte[] HumanKigae;

		internal static sbyte[] HumanSisterDay;

		internal static sbyte[] HumanSisterIndex;

		internal static sbyte[] HumanZatudanMode;

		internal static short[] HumanZatudanTime;

		internal static short[] HumanZatudanHuman;

		internal static short[] HumanObjec;

		/// <summary>
		/// HumanTanka and HumanSaifu use int elements, wider than the short and sbyte arrays around
		/// them.
		/// </summary>
		internal static int[] HumanTanka;

		internal static int[] HumanSaifu;

		internal static sbyte[][] HumanByte;

		internal static short[][] HumanData;

		internal static sbyte[][] HumanDayAction;

		internal static sbyte[][] HumanMonthAction;

		internal static sbyte[] HumanStatus;

		internal static sbyte[][] HumanFriend;

		internal static sbyte[] HumanZisyuMode;

		internal static sbyte[] HumanHeartIndex;

		internal static sbyte[] HumanHeartTime;

		internal static sbyte[] HumanMeetHost;

		internal static short[] HumanGoMeet;

		internal static short[] HumanMeetWait;

		internal static sbyte[] HumanSyurui;

		internal static sbyte[] HumanDream;

		internal static sbyte[] HumanZenkaiDreamDay;

		internal static sbyte[] HumanType;

		internal static int[] HumanRndm100;

		internal static sbyte[] HumanGokakuDream;

		internal static sbyte[] HumanPNow;

		internal static sbyte[] HumanNarabuLock;

		internal static short[] HumanNarabuIndex;

		internal static sbyte[] HumanNarabuDirec;

		internal static sbyte[] HumanNarabuNon;

		internal static short[] HumanLastPX;

		internal static short[] HumanLastPY;

		internal static sbyte[] HumanPMax;

		internal static int[][] HumanPX;

		internal static int[][] HumanPY;

		internal static short[] HumanZX;

		internal static short[] HumanZY;

		internal static sbyte[] HumanClass;

		internal static int[] HumanRoadCancel;

		internal static sbyte[] HumanNinki;

		internal static sbyte[][] HumanUpPara;

		internal static sbyte[][] HumanPlusPara;

		internal static int[] HumanUndoTime;

		/// <summary>
		/// The Objec counters ObjecGenkai, ObjecMax, ObjecRefresh and ObjecIndex start at 0, and
		/// the Objec arrays are null until allocated.
		/// </summary>
		internal static int ObjecGenkai;

		internal static int ObjecMax;

		internal static int ObjecRefresh;

		internal static int ObjecIndex;

		internal static sbyte[] ObjecEnabled;

		internal static short[] ObjecUpDown;

		internal static short[] ObjecHuman;

		internal static sbyte[] ObjecSyurui;

		internal static short[] ObjecKentiku;

		internal static short[] ObjecBill;

		internal static short[] ObjecX;

		internal static short[] ObjecY;

		internal static short[] ObjecCX;

		internal static short[] ObjecCY;

		internal static short[] ObjecTX;

		internal static short[] ObjecTY;

		internal static short[] ObjecWX;

		internal static short[] ObjecWY;

		internal static short[] ObjecSY;

		internal static sbyte[] ObjecVisible;

		internal static sbyte[] ObjecTakasa;

		internal static int ObjecFukiNow;

		internal static short[][] ObjecFukidasiTime;

		internal static short[][] ObjecFukidasiIndex;

		internal static int[][] ObjecFukidasiPlus;

		internal static sbyte[] ObjecSound;

		internal static int[] KokuhakuHuman;

		internal static int KokuhakuOK;

		internal static int StatusX;

		internal static int StatusY;

		internal static sbyte[] StatusBackX;

		internal static sbyte[] StatusBackY;

		/// <summary>
		/// Each ListMax int is paired by name with an int array. The count starts at 0 and the
		/// array starts null.
		/// </summary>
		internal static int TParaHumanListMax;

		internal static int[] TParaHumanList;

		internal static int TClassListMax;

		internal static int[] TClassList;

		internal static int TListMax;

		internal static int[] TList;

		internal static int ListMax;

		internal static int[] List;

		internal static int SeitoListMax;

		internal static int[] SeitoList;

		internal static int ItemListMax;

		internal static int[] ItemList;

		internal static int FriendListMax;

		internal static int[] FriendList;

		internal static int CallListMax;

		internal static int[] CallList;

		internal static int MapFieldMax;

		internal static int MapFieldIndex;

		internal static string[] MapFieldName;

		internal static string[] MapFieldMemo;

		internal static int[] MapFieldPoint;

		internal static int[] MapFieldPointIndex;

		internal static int[] MapFieldEnabled;

		internal static int[] MapFieldClear;

		internal static sbyte[][] MapFieldType;

		/// <summary>
		/// Net strings and string arrays start null, and the Net page ints start at 0.
		/// </summary>
		internal static string[] NetListName;

		internal static string[] NetListKazu;

		internal static string NetRank;

		internal static int NetTime;

		internal static int NetPage;

		internal static int NetMode;

		internal static int NetPageNow;

		internal static int NetPageNext;

		internal static int NetPageZibun;

		internal static int NetPageOnZibun;

		internal static int NetPageBackNow;

		internal static int NetPageBackNext;

		internal static int NetPageBackZibun;

		/// <summary>
		/// Public per-instance field starting at 0, the value of STATE_MAIN, so any code holding a
		/// form can read or set it.
		/// </summary>
		public int state_;

		/// <summary>
		/// Public static and mutable, unlike the const VIEW_X and VIEW_Y. Both start at 0, so the
		/// view is 0 by 0 until assigned.
		/// </summary>
		public static int VIEW_W;

		public static int VIEW_H;

		/// <summary>
		/// Two SubForm references kept per instance, both null until assigned.
		/// </summary>
		private SubForm dialog_;

		private SubForm menu_;

		/// <summary>
		/// Private per-instance int starting at 0. A new GameForm starts it at 0 again, while
		/// static counters such as FormTime keep their value.
		/// </summary>
		private int frame_;

		/// <summary>
		/// Static object created once. A lock on it serializes across every GameForm instance and
		/// thread together, which a lock on an instance field would not.
		/// </summary>
		private static object AddKaiwa_lock = new object();

		private bririlin.unity.ui.Image img;

		/// <summary>
		/// Per-instance width and height values, unlike the static GameWidth and GameHeight below.
		/// Each new form starts them at 0.
		/// </summary>
		private int oldGameWidth_;

		private int oldGameHeight_;

		internal bool touchDragCamera_;

		internal bool touchBuildDrag_;

		/// <summary>
		/// Static, so one width and height cover every form. Both start at 0.
		/// </summary>
		internal static int GameWidth;

		internal static int GameHeight;

		/// <summary>
		/// TDragOn and TDragStart are set to 0 explicitly, and TRoadSkip relies on the default 0.
		/// All three are per instance, unlike the static state above.
		/// </summary>
		internal int TDragOn = 0;

		internal int TDragStart = 0;

		internal int TRoadSkip;
	}
}
