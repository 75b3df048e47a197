/*
 * Runs the startup sequence, shows a splash screen with a progress bar, then hands control to the
 * title form. Init prepares save data, loads the splash bundle and starts a worker thread on Run.
 * Run moves state_ through boot, an optional registration and the full resource load, and stores
 * an exception and message if a step fails. Update on the UI side reacts to the error, version-up
 * and finish states that Run sets. Draw reads the loadCnt_/loadMax_ progress that Run writes. The
 * static errorFunc_ is updated before each step and goes into the error text.
 */
using System;
using bririlin.unity.ui;
using bririlin.unity.io;
using bririlin.unity.form;
using bririlin.unity.util;
using bririlin.common.cfg;
using main;
using java.lang;
using java.util;

namespace form {

	/*============================================================*/
	/*																名称 : ブートフォーム.
	*/
	/*	説明 :
	*/
	/*============================================================*/
	public class BootForm : MyFormBase, JRunnable {

		/*============================================================*/
		/*	定数定義
		*/
		/*============================================================*/
		private const int WAIT						= 4;
		private const int RESLOAD_SEB_LOAD			= 0;
		private const int RESLOAD_SEB_DOLPHIN	= 1;

		/// <summary>
		/// State values index softLabels_ in ChangeState, so each must stay below its row count of
		/// seven.
		/// </summary>
		private const int STATE_BOOT			= 0;
		private const int STATE_DOWNLOAD	= 1;
		private const int STATE_LOAD			= 2;
		private const int STATE_REGIST		= 3;
		private const int STATE_ERROR			= 4;
		private const int STATE_FINISH		= 5;
		private const int STATE_VERSIONUP = 6;

		/// <summary>
		/// Step marker that is overwritten as each step starts; Run appends its value to load
		/// errors, such as "…a5100" when boot fails.
		/// </summary>
		public static int errorFunc_ = 0;
		/// <summary>
		/// One row per state, holding two indices into AppData.softLabels_ for the two soft labels;
		/// every row is {0, 0}, so each state shows the same pair.
		/// </summary>
		private static readonly int[][] softLabels_ = new int[][] {
			new int[] {0, 0},
			new int[] {0, 0},
			new int[] {0, 0},
			new int[] {0, 0},
			new int[] {0, 0},
			new int[] {0, 0},
			new int[] {0, 0},
		};

		/*============================================================*/
		/*	メンバ変数宣言
		*/
		/*============================================================*/
		AppData			apdat_;
		Canvas			canvas_;
		FormManager			formMan_;
		/// <summary>
		/// Counts 0..15 in Update and is reset by ChangeState; Draw turns it into the trailing
		/// dots.
		/// </summary>
		int					frame_;
		int					loop_;
		int					bowWait_;
		/// <summary>
		/// loadMax_ and loadCnt_ are written by the worker thread and read by Draw as the bar width
		/// loadCnt_*72/loadMax_, so loadMax_ must not be zero.
		/// </summary>
		int					loadMax_;
		int					loadCnt_;
		/// <summary>
		/// Holds the CgiRegist response; in the finish state both of its branches switch to the
		/// same title form.
		/// </summary>
		byte[]				regist_;
		/// <summary>
		/// Non-null once the error dialog has been pushed; later Updates in the error state then
		/// clear the forms instead of pushing again.
		/// </summary>
		SubForm				dialog_;
		String				error_;
		JThread				th_;
		Exception			e_;
		ResourceManager	resLoad_;

		/// <summary>
		/// Shared between the worker thread, which changes it, and Update and Draw, which read it
		/// each frame.
		/// </summary>
		int							state_;
		bool						isSend;
		/// <summary>
		/// Incremented on every Draw; (value / 10) % 2 flips the logo frame every 10 draws.
		/// </summary>
		internal int				NowLoadBarFrame;

		/*============================================================*/
		/*	メンバ関数定義
		*/
		/*============================================================*/
		public BootForm() : base(0) {}

		public override String ToString() {
			return "BootForm:" + state_;
		}

		public override bool Init() {
			errorFunc_ = 1000;
			base.Init();
			Graphics.SetLineSpace(4);
			apdat_				= AppData.GetInstance();
			canvas_			= Canvas.GetInstance();
			formMan_		= FormManager.GetInstance();

			errorFunc_ = 1100;
			GameForm.Rnd = new JRandom();

			errorFunc_ = 1110;

			errorFunc_ = 1120;
			canvas_.DecideKeyState();
			GameForm.NewGamePara();
			// When no system save loads, InitApp builds the record store and a fresh save before
			// anything reads sysSave_.
			if(!apdat_.LoadSystem()) {
				this.InitApp();
			}

			errorFunc_ = 1130;
			canvas_.SetKeyRepeatInterval(10);
			canvas_.SetKeyDoubleInterval(4);
			errorFunc_ = 1150;
			// The splash bundle stays in resLoad_ until Finish disposes it along with imgBririlin.
			resLoad_	= new ResourceManager( null, null, null, null, null, null, null );
			errorFunc_ = 1160;
			resLoad_.Load( Storage.Read( 3, false, "load.dat" ), 3 );
			errorFunc_ = 1170;
			GameForm.imgBririlin = resLoad_.img[0];
			errorFunc_ = 1180;
			Graphics.SetAutoTextLayout(true);

			errorFunc_ = 1200;
			loop_			= 0;
			bowWait_ 	= 0;
			// Values below 20 choose logo mode 2, 20 to 49 choose mode 0, and the rest choose mode
			// 1.
			int rand = AppData.Random(100);
			if( rand < 20){
        GameForm.KidouAnime = 2;
			}
			else if( rand < 50){
				GameForm.KidouAnime = 0;
			}
			else{
				GameForm.KidouAnime = 1;
			}

			// Must happen before the thread starts, because Run only does its boot step when
			// state_ is already STATE_BOOT.
			this.ChangeState(STATE_BOOT);

			errorFunc_ = 1300;
			error_			= null;
			regist_			= null;
			loadMax_		= 1;	//0除算対策
			// Run starts here and overlaps with Update and Draw from now on.
			th_					= new JThread(this);
			th_.Start();

			errorFunc_ = 1999;
			return true;
		}

		public override bool Update() {
			base.Update();
			errorFunc_ = 2000;

			// Wraps every 16 frames, so Draw's dot count cycles from 0 to 3.
			frame_ = (frame_+1)%16;

			// The first pass pushes a dialog. Every later pass clears all forms and, while keypad
			// bit 2048 is set, pushes SpForm with the stored exception.
			if(state_ == STATE_ERROR) {
				if(dialog_!=null) {
					formMan_.RemoveAllForms();
					if((canvas_.GetKeypadState()& 2048)!=0) {
						SpForm frmSpec	= new SpForm(e_);
						formMan_.Push(frmSpec);
					}
					return true;
				}
				// The SubForm dialog is used only while resCom_ exists; otherwise a plain Dialog
				// shows the same text.
				if( apdat_.resCom_ != null ){
					dialog_			= SubForm.MakeDialog( error_ );
					return formMan_.Push(dialog_);
				}else{//com.datを読み込みに失敗した場合はダイアログのシステムを利用できない。
					Dialog dlg = new Dialog(0,"ｴﾗｰ");
					dlg.SetText(error_);
					dlg.Show();
					formMan_.RemoveAllForms();
					if((canvas_.GetKeypadState()& 2048)!=0) {
						SpForm frmSpec	= new SpForm(e_);
						formMan_.Push(frmSpec);
					}
					return true;
				}
			}else if(state_ == STATE_VERSIONUP){
				errorFunc_ = 2200;
				// Opens the version-up URL and then clears every form, which ends the boot screen.
				Canvas.VersionUp(Config.URL_VERSIONUP);
				return formMan_.RemoveAllForms();
			} else if(state_ == STATE_FINISH) {
				errorFunc_ = 2300;
				Log.Info(("STATE_FINISH 1 :" + formMan_),null);
				Log.Info(("STATE_FINISH 2 :" + apdat_.frmTitle_),null);
				// Both branches switch to apdat_.frmTitle_ without pushing, whether or not
				// registration ran.
				if(regist_ == null) {
					errorFunc_ = 2400;
					formMan_.ChangeCurrentForm(apdat_.frmTitle_,false);
				}else{
					errorFunc_ = 2500;
					formMan_.ChangeCurrentForm(apdat_.frmTitle_,false);
				}
			}
			// Blocks the UI thread for 50 ms on each Update pass that reaches this line.
			JThread.Sleep(50);
			errorFunc_ = 2600;

			//粉末用触点送信
			if(GameDefines.IsForeign == 1 && !isSend)
			{
				// Sent once per form instance: isSend blocks repeats, and only when IsForeign is
				// 1.
				TalkingDataGA.DoCallAD(string.Empty);
				isSend = true;
			}

			return true;
		}

		public override void Draw(Graphics g) {
			errorFunc_ = 3000;
			base.Draw(g);

			int atr = 0;
			int fx	= 0;

			g.SetColor(34, 185, 255);
			// Fills the whole view, then moves the origin so a 240x240 area is centred; a game
			// width of 320 gives x origin 40.
			g.FillRect(0, 0, view_.GetGameWidth(), view_.GetHeight());
			g.SetOrigin((view_.GetGameWidth()-240)/2,(view_.GetGameHeight()-240)/2);

			errorFunc_ = 3100;
			String str = "";
			// With WAIT 4, frame_ values 0–4 give no dots, 5–8 give one, 9–12 give two and 13–15
			// give three.
			for(int i=BootForm.WAIT; i<frame_; i+=BootForm.WAIT) {
				str += ".";
			}
			NowLoadBarFrame = NowLoadBarFrame + 1;

			//タイトル
			g.DrawImage(GameForm.imgBririlin, 44, 53, 0, 0, 151, 93);
			g.DrawImage(GameForm.imgBririlin, 97, 223, 0, 93, 50, 9);
			int barSpace = 1; //ブロック送り幅

			errorFunc_ = 3200;
			// Mode 0 draws one 145-pixel-wide strip. Other modes draw a 116-pixel strip plus a
			// 30-pixel part, and mode 2 adds an 18-pixel piece; each alternates between two source
			// rows.
			if( GameForm.KidouAnime == 0 ) {
				if( (NowLoadBarFrame / 10) % 2 == 0 ){
					g.DrawImage(GameForm.imgBririlin, 50, 71, 0, 102, 145, 25);
				}else{
					g.DrawImage(GameForm.imgBririlin, 48, 71, 0, 127, 145, 25);
				}
			} else {
				if( (NowLoadBarFrame / 10) % 2 == 0 ){
					g.DrawImage(GameForm.imgBririlin, 50, 71, 0, 102, 116, 25);
					g.DrawImage(GameForm.imgBririlin, 164, 71, 0, 152, 30, 25);
				}else{
					g.DrawImage(GameForm.imgBririlin, 48, 71, 0, 127, 116, 25);
					g.DrawImage(GameForm.imgBririlin, 163, 71, 30, 152, 30, 25);
				}
				if(GameForm.KidouAnime == 2){
					if( (NowLoadBarFrame / 10) % 2 == 0 ){
						g.DrawImage(GameForm.imgBririlin, 176, 71, 78, 152, 18, 25);
					}else{
						g.DrawImage(GameForm.imgBririlin, 176, 71, 60, 152, 18, 25);
					}
				}
			}

			errorFunc_ = 3300;
			// atr is fixed at 0, so the bar runs on every draw. A 4-pixel shadow is covered by
			// four 1-pixel colour rows. Width reaches 72 when loadCnt_ equals loadMax_; 77 of 154
			// gives 36.
			if( atr <= 1 ) {
//読み込み中BOX クレカフォームの文字と被るので小カッコの分ズラした
				//影
				g.SetColor( 64, 40, 50 );
				g.FillRect((GameForm.DisplayX/2)-36-8, 131, ((loadCnt_)*72)/loadMax_, 4);
				//ｴﾛ白
				g.SetColor( 234, 63, 60 );
				g.FillRect((GameForm.DisplayX/2)-36-8, 130, ((loadCnt_)*72)/loadMax_, 1);
				//白→ﾋﾟﾝｸ
				g.SetColor( 235, 82, 80 );
				g.FillRect((GameForm.DisplayX/2)-36-8, 131, ((loadCnt_)*72)/loadMax_, 1);
				//白→ﾋﾟﾝｸ2
				g.SetColor( 235, 110, 107 );
				g.FillRect((GameForm.DisplayX/2)-36-8, 132, ((loadCnt_)*72)/loadMax_, 1);
				//ﾋﾟﾝｸ
				g.SetColor( 237, 139, 138 );
				g.FillRect((GameForm.DisplayX/2)-36-8, 133, ((loadCnt_)*72)/loadMax_, 1);
			}
			//============================================================
			//	起動
			if( state_ == STATE_BOOT ) {
			//============================================================
			//	ダウンロード
			} else if( state_ == STATE_DOWNLOAD ) {
				g.SetColor(  20, 60, 120 );
				g.DrawString( LT("ﾃﾞｰﾀ取得中") + str, ((GameForm.DisplayX/2)-36) - 8, 113);
				g.SetColor( 240, 240, 240 );
				g.DrawString( LT("ﾃﾞｰﾀ取得中") + str, ((GameForm.DisplayX/2)-36) - 8, 114);
			//============================================================
			//	ロード
			} else if( state_ == STATE_LOAD ) {
				g.SetColor(  20, 60, 120 );
				g.DrawString( LT("ｱﾌﾟﾘ起動中") + str, ((GameForm.DisplayX/2)-36) - 8, 113);
				g.SetColor( 240, 240, 240 );
				g.DrawString( LT("ｱﾌﾟﾘ起動中") + str, ((GameForm.DisplayX/2)-36) - 8, 114);
			//============================================================
			//	認証
			} else if( state_ == STATE_REGIST ) {
				g.SetColor(  20, 60, 120 );
				g.DrawString( LT("認証中") + str, ((GameForm.DisplayX/2)-36) - 8, 113);
				g.SetColor( 240, 240, 240 );
				g.DrawString( LT("認証中") + str, ((GameForm.DisplayX/2)-36) - 8, 114);
			}
			errorFunc_ = 3400;
		}

		public override bool Resume() {
			return base.Resume();
		}

		/// <summary>
		/// Clears the static imgBririlin after disposing it, so nothing later draws a disposed
		/// splash image.
		/// </summary>
		public override bool Finish() {
			base.Finish();
			if( resLoad_ != null ) {
				resLoad_.Dispose();
			}
			resLoad_	= null;
			if( GameForm.imgBririlin != null ) {
				GameForm.imgBririlin.Dispose();
			}
			GameForm.imgBririlin = null;
			return true;
		}

		/// <summary>
		/// Bar drawing at x 58 that is 70 pixels wide when full, with a one-pixel text shadow. The
		/// bar is skipped when max is zero or negative, which avoids a division by zero.
		/// </summary>
		public void LoadBox(Graphics g, String str, int cnt, int max)
		{
			loop_ = (loop_+1)%int.MaxValue;
			if(max > 0) {
				g.SetColor(Graphics.GetColorOfRGB(  0,102,102));
				g.FillRect(  58, 130, ( (cnt*70)/max  ), 4);
				g.SetColor(Graphics.GetColorOfRGB(  0,212,142));
				g.FillRect(  58, 129, ( (cnt*70)/max  ), 1);
				g.SetColor(Graphics.GetColorOfRGB(  0,233,154));
				g.FillRect(  58, 130, ( (cnt*70)/max  ), 1);
				g.SetColor(Graphics.GetColorOfRGB(  0,249,170));
				g.FillRect(  58, 131, ( (cnt*70)/max  ), 1);
				g.SetColor(Graphics.GetColorOfRGB( 20,255,204));
				g.FillRect(  58, 132, ( (cnt*70)/max  ), 1);
			}
//影
			g.SetColor( Graphics.GetColorOfRGB( 154, 211, 223) );
			g.DrawString(str,  58, 110);
//白抜き文字
			g.SetColor(Graphics.GetColorOfRGB( 17, 36, 115) );
			g.DrawString(str,  58, 109);
		}

		/// <summary>
		/// An out-of-range state throws on the array lookup before state_ changes. frame_ is reset
		/// so the dots restart.
		/// </summary>
		private void ChangeState(int state) {
			int[] labels = BootForm.softLabels_[state];
			this.SetSoftLabel(AppData.softLabels_[labels[0]], AppData.softLabels_[labels[1]], null, null);
			state_			= state;
			frame_			= 0;
		}

		/// <summary>
		/// Creates the record store, opens store 0 and adds five records with the arguments 2048,
		/// then 81920 four times. It then builds default system save data and stores the language
		/// choice.
		/// </summary>
		private void InitApp() {
			Log.Info("BootForm.initApp()_開始",null);
			errorFunc_ = 4000;
			RecordStore.CreateRecordStore();

			Assets.Scripts.data.MonkeyForBanhao.IsCreateRecordStoreOK = true;

			RecordStore keio = null;
			try {
				keio = RecordStore.OpenRecordStore( 0 );
				keio.AddRecord( 2048 );
				keio.AddRecord( 81920 );
				keio.AddRecord( 81920 );
				keio.AddRecord( 81920 );
				keio.AddRecord( 81920 );
			} finally {
				// The finally closes store 0 even when an AddRecord call throws.
				if( keio != null ) {
					keio.CloseRecordStore();
				}
				keio = null;
			}

			apdat_.InitSystemSaveData();
			// 0 when Jp() is true, otherwise 1.
			apdat_.sysSave_.ints[13] = Jp() ? 0 : 1; //語検索言語データ格納用
			apdat_.SaveSystem();

			Log.Info("BootForm.initApp()_完了",null);
		}

		/// <summary>
		/// Worker body; the steps fall through in one call, so a state set in one block is seen by
		/// the next if. A failed step sets STATE_ERROR and returns, and the finally still clears
		/// th_. In that case the site thread at the end is never started.
		/// </summary>
		public void Run() {
			errorFunc_ = 5000;
			loadMax_ = 1;	//0除算対策
			loadCnt_ = 0;

			try {
				//============================================================
				//	起動
				//============================================================
				if( state_ == STATE_BOOT ) {
					errorFunc_ = 5100;

					try {			
						// Raises the saved version to APPLI_VERSION, never lowering it.
						if( apdat_.sysSave_.ints[0] < AppData.APPLI_VERSION ){
							apdat_.sysSave_.ints[0] = AppData.APPLI_VERSION;
							apdat_.SaveSystem();
						}
						// Boot countdown to registration. Saved at 1 it becomes 0 here, which
						// triggers registration when REGIST_ENABLE is set.
						apdat_.sysSave_.ints[4]--;
						
						Log.Info("認証まで "+ apdat_.sysSave_.ints[4] 
						         + " 認証フラグ Config.REGIST_ENABLE = " + Config.REGIST_ENABLE
						         + " デバッグフラグ Config.DEBUG = " + Config.DEBUG,null);
						apdat_.SaveSystem();
						if(apdat_.sysSave_.ints[4] <= 0 && Config.REGIST_ENABLE){
							//認証
							this.ChangeState(STATE_REGIST);
						}else{
							//起動
							this.ChangeState(STATE_LOAD);
						}

					} catch(Exception e) {
						if( Config.PRINT ) {
							Log.Info(e);
						}
						e_		= e;
						error_ = "読み込みに失敗しました。a"+errorFunc_;
						this.ChangeState(STATE_ERROR);
						return;
					}
				}

				//============================================================
				//	登録
				//============================================================
				if( state_ == STATE_REGIST ) {
					errorFunc_ = 5400;

					try {
							// Success resets the countdown to 30, so the next registration comes
							// after 30 more boots. A failure shows apdat_.GetHttpErrorText()
							// instead of a load message.
							regist_	= apdat_.CgiRegist("-1","0");
							apdat_.sysSave_.ints[4] = 30;
							apdat_.SaveSystem();
							this.ChangeState(STATE_LOAD);
					} catch(Exception e) {
						if( Config.PRINT ) {
							Log.Info(e);
						}
						e_		= e;
						error_	= apdat_.GetHttpErrorText();
						this.ChangeState(STATE_ERROR);
						return;
					}
				}

				//============================================================
				//	ロード
				//============================================================
				if( state_ == STATE_LOAD ) {
					errorFunc_ = 5300;

					try {			
						this.Load();
						// Only changes state_; no registration runs in this call, and the finish
						// state is set right afterwards.
						if( apdat_.sysSave_.ints[4] <= 0 ) {
							this.ChangeState(STATE_REGIST);
						}
						
					} catch(Exception e) {
						if( Config.PRINT ) {
							Log.Info(e);
						}
						e_		= e;
						error_ = "読み込みに失敗しました。b"+errorFunc_;
						this.ChangeState(STATE_ERROR);
						return;
					}
				}

				errorFunc_ = 5600;
				// Update sees this on its next pass and switches to the title form.
				this.ChangeState(STATE_FINISH);
			} finally {
			//=========================================================
			// スレッド解放
			//=========================================================
				th_	= null;
			}
			// The site list is fetched on its own thread, so a slow reply does not hold up boot.
			JThread th = new JThread(getSelfSite);
			th.Start();
		}

        /// <summary>
        /// GetSelfSite
        /// </summary>
        public void getSelfSite()
		{
			// Requests the site list with pid and channel. A reply with '@' is split into records,
			// and one with only '~' is a single record; any other reply, or null, changes nothing.
			// Exceptions, including parse errors from getInfo, are logged as warnings.
			int gameId = GameDefines.GAME_ID;
			try
			{
				string channel = "&channel="+ThirdPartyPlatform.ChannelId;
				byte[] returnData = Http.Connect(cfg.MyConfig.URL_GETSELFSITE
					+"pid="+gameId+channel
					, null, false);
				if(returnData == null)
				{
					return;
				}
				string response = System.Text.Encoding.UTF8.GetString(returnData);
				if(System.Linq.Enumerable.Contains(response, '@'))
				{
					string[] sites = response.Split((new char[] { '@' }));
					foreach(var site in sites)
					{
						getInfo(site);
					}
				}
				else if(System.Linq.Enumerable.Contains(response, '~'))
				{
					getInfo(response);
				}
			}
			catch(System.Exception ex)
			{
				UnityEngine.Debug.LogWarning(new object[] { ex }); // UnityEngine.Debug: Warning
			}
		}
		
		private void getInfo(string info)
		{
			// Each call replaces siteArr, so after a multi-record reply it holds the last record's
			// fields.
			GameDefines.siteArr = info.Split(new [] { '~' });

			// A non-numeric first field throws here, and getSelfSite's catch absorbs it.
			int buttonSort = Convert.ToInt32(GameDefines.siteArr[0]);

			// When field 1 is "1", field 2 becomes the button URL; a later record with "1"
			// overwrites an earlier one.
			if(GameDefines.siteArr[1] == "1"){
				GameDefines.ButtonsURL_SeltSite = GameDefines.siteArr[2];
			}
		}

		/// <summary>
		/// Resumes by record count: with 10 names and 4 stored records it fetches only names 4 to
		/// 9. The store is closed even if a fetch throws.
		/// </summary>
		public void Download() {
			String[] files = AppData.strDatFileName_;
			RecordStore rsAssets = RecordStore.OpenRecordStore( 1 );

			loadMax_ = files.Length;
			loadCnt_ = rsAssets.GetNumRecords();

			try {
				int cnt = rsAssets.GetNumRecords();
				while( cnt < files.Length ) {
					byte[] data = apdat_.PhpDlFile2(null, files[cnt]);
					rsAssets.AddRecord( data );
					cnt++;
					loadCnt_++;
				}
			} finally {
				rsAssets.CloseRecordStore();
			}
			// ints[1] is updated and saved only after every file has been stored.
			apdat_.sysSave_.ints[1] = BitUtil.On( apdat_.sysSave_.ints[1], 1 );
			apdat_.SaveSystem();

			JThread.Sleep( 100 );
			if( Config.PRINT ) {
				Log.Info("ダウンロード="+loadCnt_+"/"+loadMax_,null);
			}
		}

		/// <summary>
		/// For each bundle it disposes the old manager, loads a new one from storage, copies images
		/// into GameForm statics and adds to loadCnt_. The bar is full only if the increments add
		/// up to the fixed 154.
		/// </summary>
		public void Load() {
			errorFunc_ = 6000;
			loadMax_ = 154;
			loadCnt_ = 0;

			if( apdat_.resCom_ != null ) {
				apdat_.resCom_.Dispose();
			}
			apdat_.resCom_	= new ResourceManager( null, null, null, null, null, null, null );
			apdat_.resCom_.Load( Storage.Read( 3, false, "com.dat" ), 3 );
			// Takes images 88 and 89 from com.dat; Update's error dialog also depends on resCom_
			// being set here.
			GameForm.imgMain = apdat_.resCom_.img[88];
			GameForm.imgCursorNo = apdat_.resCom_.img[89];
			loadCnt_++;

			if( apdat_.resComTouch_ != null ) {
				apdat_.resComTouch_.Dispose();
			}
			apdat_.resComTouch_	= new ResourceManager( null, null, null, null, null, null, null );
			apdat_.resComTouch_.Load( Storage.Read( 3, false, "comtouch.dat" ), 3 );
			GameForm.imgComTouch_ = apdat_.resComTouch_.img[61];
			// This bundle adds two to the progress count for one copied image.
			loadCnt_+=1;
			loadCnt_+=1;

			errorFunc_ = 6100;
//動物
			if( apdat_.resAnimal_ != null ) {
				apdat_.resAnimal_.Dispose();
			}
			apdat_.resAnimal_	= new ResourceManager( null, null, null, null, null, null, null );
			apdat_.resAnimal_.Load( Storage.Read( 3, false, "animal.dat" ), 3 );
			// Adds one step per image, so the DD*Max counts change how far the bar gets.
			for( int i=0; i<GameForm.DDAnimalMax; i++ ) {
				GameForm.imgAnimal[i] = apdat_.resAnimal_.img[i];
				loadCnt_++;
			}
//尻尾
			if( apdat_.resBill_ != null ) {
				apdat_.resBill_.Dispose();
			}
			apdat_.resBill_	= new ResourceManager( null, null, null, null, null, null, null );
			apdat_.resBill_.Load( Storage.Read( 3, false, "bill.dat" ), 3 );
			for( int i=0; i<GameForm.DDBillMax; i++ ) {
				GameForm.imgBill[i] = apdat_.resBill_.img[i];
				loadCnt_+=1;
			}
//体
			if( apdat_.resBody_ != null ) {
				apdat_.resBody_.Dispose();
			}
			apdat_.resBody_	= new ResourceManager( null, null, null, null, null, null, null );
			apdat_.resBody_.Load( Storage.Read( 3, false, "body.dat" ), 3 );
			for( int i=0; i<GameForm.DDBodyMax; i++ ) {
				GameForm.imgBody[i] = apdat_.resBody_.img[i];
				loadCnt_++;
			}

			errorFunc_ = 6200;
			if( apdat_.resBodyOp_ != null ) {
				apdat_.resBodyOp_.Dispose();
			}
			apdat_.resBodyOp_	= new ResourceManager( null, null, null, null, null, null, null );
			apdat_.resBodyOp_.Load( Storage.Read( 3, false, "body_op.dat" ), 3 );
			GameForm.imgBodyBoat = apdat_.resBodyOp_.img[0];
			loadCnt_++;
			GameForm.imgBodyFish = apdat_.resBodyOp_.img[1];
			loadCnt_++;
			GameForm.imgBodyOp[0] = apdat_.resBodyOp_.img[2];
			loadCnt_++;
			GameForm.imgBodyOp[1] = apdat_.resBodyOp_.img[3];
			loadCnt_++;
			GameForm.imgBodyOp[2] = apdat_.resBodyOp_.img[4];
			loadCnt_++;
			GameForm.imgBodyOp[3] = apdat_.resBodyOp_.img[5];
			loadCnt_++;


			if( apdat_.resEvent_ != null ) {
				apdat_.resEvent_.Dispose();
			}
			apdat_.resEvent_	= new ResourceManager( null, null, null, null, null, null, null );
			apdat_.resEvent_.Load( Storage.Read( 3, false, "event.dat" ), 3 );
			//イベントフォームで画像を廃棄してしまうので再取得しない

//その他
			if( apdat_.resOther_ != null ) {
				apdat_.resOther_.Dispose();
			}
			apdat_.resOther_	= new ResourceManager( null, null, null, null, null, null, null );
			apdat_.resOther_.Load( Storage.Read( 3, false, "other.dat" ), 3 );
			GameForm.imgDataIcon = apdat_.resOther_.img[0];
			loadCnt_++;
			GameForm.imgDestruct = apdat_.resOther_.img[1];
			loadCnt_++;
			GameForm.imgFire = apdat_.resOther_.img[2];
			loadCnt_+=1;
			GameForm.imgFuki = apdat_.resOther_.img[3];
			loadCnt_++;
			GameForm.imgFuki2 = apdat_.resOther_.img[4];
			loadCnt_++;
			GameForm.imgGariben = apdat_.resOther_.img[5];
			loadCnt_++;
			GameForm.imgHeart = apdat_.resOther_.img[6];
			loadCnt_++;
			GameForm.imgInterface = apdat_.resOther_.img[7];
			loadCnt_++;
			GameForm.imgInterface2 = apdat_.resOther_.img[8];
			loadCnt_++;
			GameForm.imgItem = apdat_.resOther_.img[9];
			loadCnt_++;
			GameForm.imgKirakira = apdat_.resOther_.img[10];
			loadCnt_++;
			GameForm.imgKouzi = apdat_.resOther_.img[11];
			loadCnt_++;
			GameForm.imgNum = apdat_.resOther_.img[12];
			loadCnt_++;
			GameForm.imgYorokobi = apdat_.resOther_.img[13];
			loadCnt_++;

			errorFunc_ = 6300;
//表情
			if( apdat_.resFace_ != null ) {
				apdat_.resFace_.Dispose();
			}
			apdat_.resFace_	= new ResourceManager( null, null, null, null, null, null, null );
			apdat_.resFace_.Load( Storage.Read( 3, false, "face.dat" ), 3 );
			GameForm.imgFace[0] = apdat_.resFace_.img[0];
			loadCnt_++;
			GameForm.imgFace[1] = apdat_.resFace_.img[1];
			loadCnt_++;
			GameForm.imgFace[2] = apdat_.resFace_.img[2];
			loadCnt_++;

//イエ	= home.dat
			if( apdat_.resHome_ != null ) {
				apdat_.resHome_.Dispose();
			}
			apdat_.resHome_	= new ResourceManager( null, null, null, null, null, null, null );
			apdat_.resHome_.Load( Storage.Read( 3, false, "home.dat" ), 3 );

//ダンジョン
			if( apdat_.resMap_ != null ) {
				apdat_.resMap_.Dispose();
			}
			apdat_.resMap_	= new ResourceManager( null, null, null, null, null, null, null );
			apdat_.resMap_.Load( Storage.Read( 3, false, "map.dat" ), 3 );
			// Takes image 0, then image 2 for the floor edge; roads start at image 3, so DDRoadMax
			// 4 uses images 3 to 6.
			GameForm.imgFence = apdat_.resMap_.img[0];
			loadCnt_++;
			GameForm.imgFloorEdge = apdat_.resMap_.img[2];
			loadCnt_++;
			for( int i=0; i<GameForm.DDRoadMax; i++ ) {
				GameForm.imgRoad[i] = apdat_.resMap_.img[3+i];
				loadCnt_++;
			}

//季節
			if( apdat_.resSeason_ != null ) {
				apdat_.resSeason_.Dispose();
			}
			apdat_.resSeason_	= new ResourceManager( null, null, null, null, null, null, null );
			apdat_.resSeason_.Load( Storage.Read( 3, false, "season.dat" ), 3 );
			GameForm.imgSeason = apdat_.resSeason_.img[0];
			loadCnt_++;
			// Only images 0 and 4 of season.dat are kept.
			GameForm.imgSeasonB = apdat_.resSeason_.img[4];
			loadCnt_++;

//効果音（すべて一気に読み込んでいる）
			if( apdat_.resSound_ != null ) {
				apdat_.resSound_.Dispose();
			}
			apdat_.resSound_ = null;
			apdat_.resSound_	= new ResourceManager( null, null, null, null, null, null, null );
			// Unlike the other bundles, this one loads from the AppData.RSFILENAMESS entry rather
			// than Storage.Read.
			apdat_.resSound_.Load( AppData.RSFILENAMESS[1][4], 3 );

			// Each BGM id gets SetLoop(-1) and sound type 0, and each SE id gets type 1. Every id
			// must exist in sound[] or the load fails.
			for(int loop=0 ; loop<AppData.BGM.Length; loop++) {
				apdat_.resSound_.sound[AppData.BGM[loop]].SetLoop(-1);
				apdat_.resSound_.sound[AppData.BGM[loop]].SetSoundType(0);
			}

			for(int loop=0; loop<AppData.SE.Length; loop++) {
				apdat_.resSound_.sound[AppData.SE[loop]].SetSoundType(1);
			}
			errorFunc_ = 6500;
			loadCnt_++;
			// The one-second pause keeps the finished bar on screen before the finish state is
			// set.
			JThread.Sleep( 1000 );

			if( Config.PRINT ) {
				Log.Info("読み込み="+loadCnt_+"/"+loadMax_,null);
			}
		}

		/// <summary>
		/// Reads the second line of the score reply and its first comma field. Empty or 0 zeroes
		/// both saved scores; any other value, such as "12345", goes into lngs[0] and lngs[1] with
		/// a label. A reply with fewer than two lines throws.
		/// </summary>
		public void UpdateScoreFromNetwork(){
			byte[] returnData = apdat_.CgiGetScore("0");
			
			String tmpText = StringUtil.Split(JString.New(returnData), "\n")[1];
			String[] split = StringUtil.Split(tmpText, ",");
			if(StringEx.Length(split[0]) == 0 || JLong.ParseLong(split[0]) == 0L){
				apdat_.sysSave_.lngs[0]	= 0;
				apdat_.sysSave_.lngs[1]	= 0;
			}else{
				long tmp = JLong.ParseLong(split[0]);
				apdat_.sysSave_.lngs[0]	= tmp;
				apdat_.sysSave_.lngs[1]	= tmp;
				apdat_.sysSave_.strs[0] = "[以前のスコア]";
			}

			apdat_.SaveSystem();
		}
					
		public override int GetHashCode() {
			return base.GetHashCode();
		}

	}
}
