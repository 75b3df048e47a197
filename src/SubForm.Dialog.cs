/*
 * The sub form used for dialogs and overlay menus, which routes touch input into GameForm's shared
 * static menu state. MakeDialog splits a tab-separated button string and sets the text, and
 * result_ stays −1 until a button is chosen. Menu types (3, 4, 9 and the save menu) report false
 * from CheckMainWindow, so the form below keeps being drawn. A touch type carries an area kind in
 * its upper 16 bits. SetTouchValue masks off the lower bits and uses the kind to update selection,
 * list item, page, tab or submenu, or to open a form or the browser.
 */
using bririlin.unity.surface;
using bririlin.unity.ui;
using main;

namespace form
{
    public partial class SubForm : MyFormBase
    {
        // 見本のメニュー (種類 3, 4)
        private static readonly string[][] SAMPLE_MENUS = {
            new string[] { "システム", "つづける" },
            new string[] { "もどる", "セーブ", "オンライン", "さいしょから", "おてつだい", "ゲーム終了" },
        };

        /// <summary>
        /// Counts Draw calls.
        /// </summary>
        private int frame_;
        private int scrollValue_;
        private int page_;
        private TextLayout textLay_;
        private int TSubMenuX;
        private int TSubMenuY;
        private int errorFunc_;

        public SubForm(int type) : this(type, 0, 0)
        {
        }

        public SubForm(int type, int x, int y) : base(4)
        {
            apdat_ = AppData.GetInstance();
            canvas_ = Canvas.GetInstance();
            formMan_ = FormManager.GetInstance();
            type_ = type;
            x_ = x;
            y_ = y;
            // −1 stands for no choice until a button is picked. The default button list holds one
            // soft label.
            result_ = -1;
            selectButtons_ = new string[] { AppData.softLabels_[1] };
        }

        public override bool Init()
        {
            base.Init();
            canvas_.DecideKeyState();
            // Type 7 is the saving screen that the system menu pushes.
            if (type_ == 7)
            {
                text_ = "セーブ中";
            }
            if (type_ != 9)
            {
                // Every type except 9 sets its own soft labels.
                SetSoftLabel(" ", AppData.softLabels_[3], null, null);
            }
            return true;
        }

        public override void Draw(Graphics g)
        {
            frame_++;
            // Centres a 240×240 area: a 320×480 game area gives origin (40, 120).
            g.SetOrigin((view_.GetGameWidth() - 240) / 2, (view_.GetGameHeight() - 240) / 2);
            _draw(g);
        }

        /// <summary>
        /// はい・いいえのダイアログ. 選ばれたボタンは result_ (戻ると -1).
        /// </summary>
        public static SubForm MakeDialog(string text)
        {
            return MakeDialog(text, BUTTONSTR_HAI_IIE);
        }

        public static SubForm MakeDialog(string text, string buttons)
        {
            return MakeDialog(text, buttons, 1);
        }

        // type 1: 一般のダイアログ 2: 『はい』でサイトを開く
        public static SubForm MakeDialog(string text, string buttons, int type)
        {
            SubForm dialog = new SubForm(type);
            dialog.text_ = text;
            // Each tab-separated part becomes one button, so "A\tB" gives two buttons.
            dialog.selectButtons_ = buttons.Split('\t');
            return dialog;
        }

        // 下のフォームの上に重ねて描くメニューか
        public bool IsMenu()
        {
            return type_ == 3 || type_ == 4 || type_ == 9 || type_ == TYPE_SAVE_MENU;
        }

        // メニューの下のフォームも毎フレーム描く
        public override bool CheckMainWindow()
        {
            return !IsMenu();
        }

        public void DrawMenu(Graphics g, int menu)
        {
            DrawMenu(g, SAMPLE_MENUS[menu], x_, y_, select_);
        }

        // 見本のメニューの操作. 決定で {項目, 0}
        public int[] FrameMenu()
        {
            // Type 3 uses the two-item menu and every other type uses the six-item one. Selection
            // wraps, so moving up from 0 goes to the last item.
            int max = SAMPLE_MENUS[type_ == 3 ? 0 : 1].Length;
            if (canvas_.CheckKeyRepeat(Canvas.KEY_UP))
            {
                select_ = (select_ - 1 + max) % max;
            }
            if (canvas_.CheckKeyRepeat(Canvas.KEY_DOWN))
            {
                select_ = (select_ + 1) % max;
            }
            if (canvas_.CheckKeyPulse(Canvas.KEY_FIRE))
            {
                return new int[] { select_, 0 };
            }
            return null;
        }

        public override int GetTouchValue(int type, int index)
        {
            // Kind 131072 (2·65536) is the item row. For type 9 and the save menu, the highlight
            // follows GameForm.StatusY instead of select_.
            if ((type & unchecked((int)0xffff0000)) == 131072)
            {
                return type_ == 9 || type_ == TYPE_SAVE_MENU ? GameForm.StatusY : select_;
            }
            return base.GetTouchValue(type, index);
        }

        public override void SetTouchValue(int type, int value)
        {
            // Kinds compared below: 131072 is 2·65536, 262144 is 4·65536, 786432 is 12·65536,
            // 1114112 is 17·65536, and 1245184 is 19·65536.
            type &= unchecked((int)0xffff0000);
            if (type == 131072 && type_ != 9 && type_ != TYPE_SAVE_MENU)
            {
                select_ = value;
            }
            else if (type == 131072 && type_ == 9 && GameForm.ModeForm == 1)
            {
                // 建築の一覧の項目
                GameForm.FormY = 1;
                // value is the absolute list index and rows hold two items. With FormPageNow 1,
                // value 5 gives column 1 and row (5 − 2) / 2 = 1, which matches
                // UpdateKentikuList's page·2 + row·2 + column.
                GameForm.StatusX = value % 2;
                GameForm.StatusY = (value - GameForm.FormPageNow * 2) / 2;
            }
            else if (type == 131072)
            {
                GameForm.StatusY = value;
            }
            else if (type == 262144)
            {
                // The page is kept within 0..FormPageMax.
                GameForm.FormPageNow = AppData.Clamp(value, 0, GameForm.FormPageMax);
            }
            else if (type == 5 * 65536)
            {
                ChangeTab(value);
            }
            else if (type == 786432)
            {
                GameForm.MenuSubY = value;
            }
            else if (type == 1245184)
            {
                Push(new LineupForm());
            }
            else if (type == 1114112 && GameDefines.ButtonsURL_SeltSite != null)
            {
                // The browser opens only after a site URL has been set.
                Canvas.OpenBrowser(GameDefines.ButtonsURL_SeltSite);
            }
            else
            {
                base.SetTouchValue(type, value);
            }
        }
    }
}
