/*
 * Runs a small WPF calculator window. Keystrokes arrive at a hidden dummy button and are sorted
 * into digits, operators, Enter or function keys. They drive a mode machine (KeyMode plus the
 * earlier mode in PreKeyMode) that builds Operand digit by digit with Decimalplace, folds it into
 * Result when an operator or Enter arrives, and redraws the display through the DisplayOperand and
 * DisplayResult methods. Calculations and memory actions are appended to one of two LogData lists;
 * LogList is rebound between them and can be opened for browsing, during which the editing
 * functions return early. Other handlers switch a compact transparent layout, pin or move the
 * window, copy and paste the shown value, and flash the buttons once on load, all after OnLoaded
 * has captured colors, sizes, the binding and the ScrollViewer.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Threading;


namespace WpfApplication1
{
    /// <summary>
    /// Window1.xaml の相互作用ロジック
    /// </summary>
    public partial class Window1 : Window
    {
        /// <summary>
        /// One static RoutedCommand per window function. Each has an Executed handler below that
        /// forwards to the matching click method with null arguments, and a CanExecute handler that
        /// allows it.
        /// </summary>
        public static RoutedCommand CloseCommand = new RoutedCommand();
        public static RoutedCommand LogScrollCommand = new RoutedCommand();
        public static RoutedCommand SmallCommand = new RoutedCommand();
        public static RoutedCommand MinimizeCommand = new RoutedCommand();
        public static RoutedCommand PushPinCommand = new RoutedCommand();
        public static RoutedCommand CopyCommand = new RoutedCommand();
        public static RoutedCommand PasteCommand = new RoutedCommand();
        public static RoutedCommand LogChangeCommand = new RoutedCommand();
        /// <summary>
        /// Runs HelpCommandExecuted, which asks a new Window2 to show help and writes a notice into
        /// the display when that returns false.
        /// </summary>
        public static RoutedCommand HelpCommand = new RoutedCommand();

        // 電卓自身のその他に関する定数
        private const double NORMALHEIGHT = 148;       // 通常時の縦幅（スモール時の20を加算する）
        /// <summary>
        /// Step that an unmodified Up or Down key moves the window in small size; the normal size
        /// uses NORMALHEIGHT instead.
        /// </summary>
        private const double SMALLHEIGHT = 20;         //スモール時の変化縦幅
        /// <summary>
        /// Step for unmodified Left and Right moves in both sizes.
        /// </summary>
        private const double WIDTH = 175;              // 通常、スモール共通の横幅
        /// <summary>
        /// Point the Home key jumps to in normal size; the window toggles between it and the
        /// position kept in WinPositonSave.
        /// </summary>
        private Point NORMALHOMEPOSISON = new Point(0, 0);      // 通常時のホーム表示位置
        /// <summary>
        /// Home point in small size; its negative Top places part of the window above the screen
        /// origin.
        /// </summary>
        private Point SMALLHOMEPOSISON = new Point(0, -80);     // スモール時のホーム表示位置

        // 計算機モードに関する定数
        private enum KEYMODE { RESULTDISPLAY, OPERATORDISPLAY, INPUT1, INPUT2, NOP };
        /// <summary>
        /// Sorting made by the key handler: a digit or decimal point, an arithmetic operator,
        /// Enter, or anything else, which is passed on to the function-key tables.
        /// </summary>
        private enum KEYKIND { NUMBER, OPERATOR, Result, ELSEKEY };

        // 内部で扱われる演算子の定数
        private enum OPERATORKIND { PLUS, MINUS, MULTI, DEVIDE, NOP };

        // 電卓のサイズ変数の定数
        private enum CALCSIZE { NORMAL, SMALL };

        // ログの表示モードに関して
        private enum LOGKIND { CALC, MEMORY };
        /// <summary>
        /// Two separate histories: LogDataCalc receives calculation entries and LogDataMemory
        /// receives memory entries. Only one at a time is shown in LogList, through the matching
        /// Binding below.
        /// </summary>
        private LogData LogDataCalc = new LogData();
        private LogData LogDataMemory = new LogData();
        /// <summary>
        /// Kept as fields so OnClickLogChange can swap LogList.ItemsSource between the two logs by
        /// clearing the current binding and setting the other one.
        /// </summary>
        private Binding BindingLogDataCalc = new Binding();
        private Binding BindingLogDataMemory = new Binding();
        /// <summary>
        /// Last position away from home, written when Home jumps to a home point and restored by
        /// the next Home; normal and small sizes share this one value.
        /// </summary>
        private Point WinPositonSave = new Point(0, 0);

        // 計算機モードに関する変数
        private KEYMODE KeyMode = KEYMODE.NOP;
        /// <summary>
        /// KeyMode is NOP after a clear, INPUT1 while digits are appended to Operand, INPUT2 when a
        /// value was placed whole (memory read, paste, root, log pick), OPERATORDISPLAY after an
        /// operator and RESULTDISPLAY after Enter. PreKeyMode holds the mode before the last
        /// change. OperationKey and ReslutKey read NOP or RESULTDISPLAY there as no pending
        /// operator, and then copy the operand into Result instead of calculating.
        /// </summary>
        private KEYMODE PreKeyMode = KEYMODE.NOP;

        // 計算機計算関する変数
        private decimal Result;        // 評価結果
        /// <summary>
        /// The number being typed or placed; the display shows this one while KeyMode is INPUT1 or
        /// INPUT2.
        /// </summary>
        private decimal Operand;       // 被演算子
        private decimal Memory;        // メモリ
        /// <summary>
        /// 0 while no decimal point has been typed, 1 right after the point, and n+1 once n
        /// fraction digits are in. 16 (15 fraction digits, the F15 width) is the limit at which
        /// NumberKey refuses digits. Typing 1.25 leaves it at 3.
        /// </summary>
        private int Decimalplace;    // 被演算子桁位置
        /// <summary>
        /// The operator waiting for the next operand. Enter resets it to NOP, and under NOP Calc
        /// leaves Result unchanged.
        /// </summary>
        private OPERATORKIND Operator;      // 演算子

        /// <summary>
        /// When true, the display uses grouped digits through a currency format whose symbol is
        /// blanked, and the log entries receive this flag.
        /// </summary>
        private bool CommaEdit;             // カンマ編集mode有無
        /// <summary>
        /// Foreground captured in OnLoaded; the methods without a brush argument draw with it,
        /// which replaces any earlier red error color.
        /// </summary>
        private Brush CalWindowDefalutColor;		   // 通常モードの表示色

        /// <summary>
        /// Which log LogList is bound to. OnClickLogChange reads it to choose the direction of the
        /// swap, and the return from small size reads it to color the memory indicator.
        /// </summary>
        private LOGKIND LogFlag;          // ログモードに関して
        /// <summary>
        /// Normal or small layout. It decides the Up/Down step and the home point, and whether log
        /// browsing may be opened.
        /// </summary>
        private CALCSIZE SizeFlag;        // フラグを持っておくと便利なサイズに関して


        // Windowサイズ関係の退避変数
        private double LogListCoverWidthSave;
        /// <summary>
        /// Cover and highlight sizes captured at load. Browsing shrinks them to zero and the small
        /// styles do not carry them, so closing the browse and leaving small size write them back
        /// from here.
        /// </summary>
        private double LogListCoverHeightSave;
        private double LogListHighLightWidthSave;
        private double LogListHighLightHeightSave;

        // LogListのスクロールを制御するプロパティ
        ScrollViewer LogListScrollViewer;

        // Dispatcherによるボタン点滅制御に必要な変数
        DispatcherTimer dispatcherTimer;
        /// <summary>
        /// Tick counter for the start-up flash. dispatcherTimer_Tick picks a case from it and then
        /// increments it, and the timer stops when it reaches 8.
        /// </summary>
        int timercalln;

        /// <summary>
        /// Only builds the XAML content; calculator state is set up later in OnLoaded.
        /// </summary>
        public Window1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets up the state every other handler relies on: the default color and the cover sizes
        /// are saved before any style change, the calculation log is bound, the calculator is
        /// cleared and the flash timer starts. AllClear runs after CommaEdit and the saved color
        /// are set, because it redraws the display with that color and writes the first memory
        /// entry with that flag.
        /// </summary>
        void OnLoaded(object sender, RoutedEventArgs e)
        {
            // キーボードはダミーでButtonに置いて、フォーカスはそちらにしている（VisualStudioのデザイナが悪さをしてフォーカスを取るので）
            // だからキーボードの入力を受けるのは、ダミーボタンであり、本体のウインドウではない
            Keyboard.Focus(this.InputDummy);

            // 退避しておいて、後で戻す
            CalWindowDefalutColor = CalWindow.Foreground;
            LogListCoverWidthSave = LogListCover.Width;
            LogListCoverHeightSave = LogListCover.Height;
            LogListHighLightWidthSave = LogListHighLight.Width;
            LogListHighLightHeightSave = LogListHighLight.Height;

            // カンマ指定なし、通常サイズモードで起動
            this.CommaEdit = false;
            this.SizeFlag = CALCSIZE.NORMAL;

            // ログのItemsSourceに、いろいろ代入していく
            BindingLogDataCalc.Source = LogDataCalc;
            BindingLogDataMemory.Source = LogDataMemory;
            // The window starts on the calculation log, matching the LogFlag value set next.
            LogList.SetBinding(ItemsControl.ItemsSourceProperty, BindingLogDataCalc);
            this.LogFlag = LOGKIND.CALC;

            // 内部情報を一通り初期化する
            AllClear();

            // LogListのスクロールコントロールを何故か持っているので、それを取得。
            LogListScrollViewer = ItemsControlUtil.GetScrollViewer(LogList);
            // When no ScrollViewer is found, the display shows a notice in place of the zero that
            // AllClear drew.
            if (LogListScrollViewer == null)
            {
                // 全てのUnitLogのスクロールview(スクロールコントロール?)が見つからないとき
                CalWindow.Text = "ScrollViewerNotFound";
            }

            // Dispatcherタイマをインスタンス化
            dispatcherTimer = new DispatcherTimer();
            // DispatcherTimer.Tickイベント ハンドラを追加
            dispatcherTimer.Tick += new EventHandler(dispatcherTimer_Tick);
            // Intervalプロパティを12msに設定
            dispatcherTimer.Interval = new TimeSpan(0, 0, 0, 0, 12);
            // Startメソッドを使用して処理を開始する
            dispatcherTimer.Start(); 

        }

        /// <summary>
        /// Start-up flash with the 12 ms interval set in OnLoaded. Each tick gives the next group
        /// of buttons the HoverButton style and returns the group from two ticks earlier to
        /// NormalButton, so each button in the sequence stays highlighted for exactly two ticks.
        /// Close_button is hovered at tick 0 and reset at tick 2; Root_button is hovered at tick 6
        /// and reset by the default case, which also stops the timer.
        /// </summary>
        void dispatcherTimer_Tick(object sender, EventArgs e)
        {
            switch (timercalln)
            { 
                case 0:
                    Close_button.Style = (Style)this.Resources["HoverButton"];
                    break;

                case 1:
                    CE_button.Style = (Style)this.Resources["HoverButton"];
                    Clear_button.Style = (Style)this.Resources["HoverButton"];
                    break;
                
                case 2:
                    Close_button.Style = (Style)this.Resources["NormalButton"];
                    ScrollOn_button.Style = (Style)this.Resources["HoverButton"];
                    Comma_button.Style = (Style)this.Resources["HoverButton"];
                    Zero_button.Style = (Style)this.Resources["HoverButton"];
                    Small_button.Style = (Style)this.Resources["HoverButton"];
                    break;

                case 3:
                    CE_button.Style = (Style)this.Resources["NormalButton"];
                    Clear_button.Style = (Style)this.Resources["NormalButton"];
                    SignSwitch_Button.Style = (Style)this.Resources["HoverButton"];
                    LogChange_button.Style = (Style)this.Resources["HoverButton"];
                    MemoryClear_button.Style = (Style)this.Resources["HoverButton"];
                    Minmize_button.Style = (Style)this.Resources["HoverButton"];
                    break;

                case 4:
                    ScrollOn_button.Style = (Style)this.Resources["NormalButton"];
                    Comma_button.Style = (Style)this.Resources["NormalButton"];
                    Zero_button.Style = (Style)this.Resources["NormalButton"];
                    Small_button.Style = (Style)this.Resources["NormalButton"];
                    Copy_button.Style = (Style)this.Resources["HoverButton"];
                    MemoryPlus_button.Style = (Style)this.Resources["HoverButton"];
                    MemoryRead_button.Style = (Style)this.Resources["HoverButton"];    
                    PushPin_button.Style = (Style)this.Resources["HoverButton"];
                    break;

                case 5:
                    SignSwitch_Button.Style = (Style)this.Resources["NormalButton"];
                    LogChange_button.Style = (Style)this.Resources["NormalButton"];
                    MemoryClear_button.Style = (Style)this.Resources["NormalButton"];
                    Minmize_button.Style = (Style)this.Resources["NormalButton"];
                    Paste_button.Style = (Style)this.Resources["HoverButton"];
                    MemoryMinus_button.Style = (Style)this.Resources["HoverButton"];
                    break;
                case 6:
                    Copy_button.Style = (Style)this.Resources["NormalButton"];
                    MemoryPlus_button.Style = (Style)this.Resources["NormalButton"];
                    MemoryRead_button.Style = (Style)this.Resources["NormalButton"];    
                    PushPin_button.Style = (Style)this.Resources["NormalButton"];
                    Root_button.Style = (Style)this.Resources["HoverButton"];
                    break;
                case 7:
                    Paste_button.Style = (Style)this.Resources["NormalButton"];
                    MemoryMinus_button.Style = (Style)this.Resources["NormalButton"];
                    break;
                default:
                   Root_button.Style = (Style)this.Resources["NormalButton"];
                   dispatcherTimer.Stop();
                   break;
            }
            // Incremented after the switch, so the first tick runs case 0 and the ninth tick
            // reaches the default case.
            timercalln++; 
        }

        // すべての内部構成変数、表示装置用変数を初期化する
        private void AllClear()
        {
            // Resets every calculator value, memory included, and returns both modes to NOP so the
            // next digit starts a new calculation and an operator is ignored until then.
            this.KeyMode = KEYMODE.NOP;
            this.PreKeyMode = KEYMODE.NOP;
            this.Result = 0;
            this.Operand = 0;
            this.Decimalplace = 0;
            this.Memory = 0;
            this.Operator = OPERATORKIND.NOP;

            // Drawn with Decimalplace already 0, so the display shows the integer form of zero in
            // the default color.
            DisplayOperand();

            // ログは全くクリアしてしまう
            LogDataCalc.Clear();
            // Both histories are wiped, so the Delete and A keys also erase everything LogList can
            // show.
            LogDataMemory.Clear();
            
            // MEMORYのログはクリアしても、最初に"0"を書いておかないといけない。
            LogDataMemory.AddResult(0, this.CommaEdit);
        }

        private void Close_button_Click(object sender, RoutedEventArgs e)
        {
            // Also reached from Q, Escape and the close command, which pass null sender and
            // arguments.
            this.Close();
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            // Base handling runs first; DragMove then moves the window with the mouse until the
            // button is released, so pressing on the window surface drags it.
            base.OnMouseLeftButtonDown(e);
            this.DragMove();
        }
        
        // ダミーのButtonに対するキー入力の処理
        private void OnInputDummyKeyDowm(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Works in two passes. The first switch maps the key to a kind plus a digit value
            // (0-9, or 10 for the decimal point) or an operator, and the second dispatches that
            // kind. Unmapped keys go to CalcFuncKey and then CommonFuncKey; their key lists do not
            // overlap, so one key triggers at most one function.
            KEYKIND KeyKind = KEYKIND.ELSEKEY;
            // 99 never reaches NumberKey, because only digit and decimal keys set NUMBER, and each
            // of them also sets Number.
            int Number = 99; // 実質エラーの意味の数値
            OPERATORKIND Opkind = OPERATORKIND.NOP;

            // 入力されたキーが数字か演算子か、評価かそれ以外か
            switch (e.Key)
            {
                // Top-row and keypad digits map to the same value.
                case Key.D0:
                case Key.NumPad0:
                    KeyKind = KEYKIND.NUMBER;
                    Number = 0;
                    break;

                case Key.D1:
                case Key.NumPad1:
                    KeyKind = KEYKIND.NUMBER;
                    Number = 1;
                    break;

                case Key.D2:
                case Key.NumPad2:
                    KeyKind = KEYKIND.NUMBER;
                    Number = 2;
                    break;

                case Key.D3:
                case Key.NumPad3:
                    KeyKind = KEYKIND.NUMBER;
                    Number = 3;
                    break;

                case Key.D4:
                case Key.NumPad4:
                    KeyKind = KEYKIND.NUMBER;
                    Number = 4;
                    break;

                case Key.D5:
                case Key.NumPad5:
                    KeyKind = KEYKIND.NUMBER;
                    Number = 5;
                    break;

                case Key.D6:
                case Key.NumPad6:
                    KeyKind = KEYKIND.NUMBER;
                    Number = 6;
                    break;

                case Key.D7:
                case Key.NumPad7:
                    KeyKind = KEYKIND.NUMBER;
                    Number = 7;
                    break;

                case Key.D8:
                case Key.NumPad8:
                    KeyKind = KEYKIND.NUMBER;
                    Number = 8;
                    break;

                case Key.D9:
                case Key.NumPad9:
                    KeyKind = KEYKIND.NUMBER;
                    Number = 9;
                    break;

                // The decimal point travels as digit 10; NumberKey and SetOperand test for 10 to
                // open the fraction.
                case Key.Decimal:
                case Key.OemPeriod:
                    KeyKind = KEYKIND.NUMBER;
                    Number = 10;
                    break;

                // No modifier is checked, so the main-row key counts as the operator whether Shift
                // is held or not.
                case Key.Add:
                case Key.OemPlus:
                    KeyKind = KEYKIND.OPERATOR;
                    Opkind = OPERATORKIND.PLUS;
                    break;

                case Key.Subtract:
                case Key.OemMinus:
                    KeyKind = KEYKIND.OPERATOR;
                    Opkind = OPERATORKIND.MINUS;
                    break;
                    
                case Key.Multiply:
                case Key.Oem1:              // JIS配列では"*"は"Oem1"のキーにある
                    KeyKind = KEYKIND.OPERATOR;
                    Opkind = OPERATORKIND.MULTI;
                    break;

                case Key.Divide:
                case Key.Oem2:              // "/"は"Oem2"のキーにある
                    KeyKind = KEYKIND.OPERATOR;
                    Opkind = OPERATORKIND.DEVIDE;
                    break;
                    
                // Enter evaluates; the on-screen button reaches the same ReslutKey through
                // OnClickEnterKey.
                case Key.Return:
                    KeyKind = KEYKIND.Result;
                    break;

                // The Ctrl state is not read here; each function-key handler reads it from
                // Keyboard.Modifiers.
                default:
                    CalcFuncKey(e);  // 計算関係のファンクションキーか調べる
                    CommonFuncKey(e);  // 共通ファンクションキーか調べる
                    KeyKind = KEYKIND.ELSEKEY;
                    break;
            }
            switch (KeyKind)
            {
                case KEYKIND.NUMBER: NumberKey(Number); break;
                case KEYKIND.OPERATOR: OperationKey(Opkind); break;
                case KEYKIND.Result: ReslutKey(); break;
                default: // 何もすることがない
                    break;
            }
        }

        /// <summary>
        /// Shares ReslutKey with the Enter key, so both follow the same mode rules.
        /// </summary>
        private void OnClickEnterKey(object sender, System.Windows.RoutedEventArgs e) {
            ReslutKey();
        }

        // 計算関係のファンクションキーの処理
        private void CalcFuncKey(System.Windows.Input.KeyEventArgs e)
        {
            // Up and Down are handled before the Ctrl test, because Ctrl turns them into one-unit
            // moves instead of disabling them.
            bool ctrlkey = false;
            if ((Keyboard.Modifiers & ModifierKeys.Control) != 0)
            {
                ctrlkey = true;
            }

            switch (e.Key)
            {
                case Key.Up: OnClickUp(ctrlkey); break;
                case Key.Down: OnClickDown(ctrlkey); break;
            }

            // Ctrlが押されているときは、文字キーに割り当てた機能は実行しない
            if (ctrlkey) return;

            // Letter and navigation keys act like the on-screen buttons and call the same click
            // handlers with null arguments, which those handlers never read. End repeats W (clear
            // entry), Prior repeats Z (×1000) and Next repeats D (log change).
            switch (e.Key)
            {
                case Key.Q: Close_button_Click(null, null); break;
                case Key.A: OnClickAC(null, null); break;
                case Key.Z: OnClickZero(null, null); break;
                case Key.W: OnClickCE(null, null); break;
                case Key.S: OnClickComma(null, null); break;
                case Key.X: OnClickSignSwitch(null, null); break;
                case Key.E: OnClickScrollOn(null, null); break;
                case Key.D: OnClickLogChange(null, null); break;
                case Key.C: OnClickCopy(null, null); break;
                case Key.R: OnClickMClear(null, null); break;
                case Key.F: OnClickMPlus(null, null); break;
                case Key.V: OnClickPaste(null, null); break;
                case Key.T: OnClickMRead(null, null); break;
                case Key.G: OnClickMMinus(null, null); break;
                case Key.B: OnClickRoot(null, null); break;
                case Key.I: OnClickSmall(null, null); break;
                case Key.O: OnClickMinimize(null, null); break;
                case Key.P: OnClickPushPin(null, null); break;
                case Key.Home: OnClickHome(null, null); break;
                case Key.End: OnClickCE(null, null); break;
                case Key.Prior: OnClickZero(null, null); break;
                case Key.Next: OnClickLogChange(null, null); break;
                // Backspace deletes the last typed digit through OnClickBS.
                case Key.Back: OnClickBS(null, null); break;
                default: // 何もすることがない
                    break;
            }
        }

        // 計算以外でも共通に使うファンクションキーの処理
        private void CommonFuncKey(System.Windows.Input.KeyEventArgs e)
        {
            // Called from both the dummy-button handler and OnLogListKeyDown, so these keys work
            // whether the calculator or the open log list has focus. Left and Right pass the Ctrl
            // state, though OnClickLeft and OnClickRight do nothing while the list is enabled.
            bool ctrlkey = false;
            if ((Keyboard.Modifiers & ModifierKeys.Control) != 0)
            {
                ctrlkey = true;
            }

            switch (e.Key)
            {
                case Key.Pause: OnClickPushPin(null, null); break;
                case Key.Escape: Close_button_Click(null, null); break;
                case Key.Insert: OnClickSmall(null, null); break;
                case Key.Delete: OnClickAC(null, null); break;
                case Key.Scroll: OnClickScrollOn(null, null); break;
                case Key.Left: OnClickLeft(ctrlkey); break;
                case Key.Right: OnClickRight(ctrlkey); break;
                default: // 何もすることがない
                    break;
            }
        }

        // キーモードを設定する。INPUT1とINPUT2の間の切り替えでは、直前のモードは変えない
        private void SetKeyMode(KEYMODE km)
        {
            // Setting the current mode again changes nothing, so a repeat does not overwrite
            // PreKeyMode.
            if (km == KeyMode) return;

            // A switch between INPUT1 and INPUT2 keeps PreKeyMode. For example, 5 + followed by
            // memory read gives INPUT2 with PreKeyMode OPERATORDISPLAY. A digit then moves to
            // INPUT1, PreKeyMode stays OPERATORDISPLAY, and Enter still applies the +.
            if ((km == KEYMODE.INPUT2 && KeyMode == KEYMODE.INPUT1) || (km == KEYMODE.INPUT1 && KeyMode == KEYMODE.INPUT2))
            {
                KeyMode = km;
                return;
            }

            // Any other change records the mode being left, which OperationKey, ReslutKey and
            // OnClickCE read later.
            PreKeyMode = KeyMode;
            KeyMode = km;
        }

        // 現在のキーモードを返す
        private KEYMODE GetKeyMode()
        {
            return KeyMode;
        }

        // 直前のキーモードを返す
        private KEYMODE GetPreKeyMode()
        {
            return PreKeyMode;
        }


        // Key入力のあった数字に応じた処理を行う
        private void NumberKey(int key)
        {
            // Becomes false only when a digit is refused, so the red display drawn for that case
            // is not overwritten by the redraw at the end.
            bool DisplayOperandFlag = true;  // 表示装置に結果反映するかどうか判定するためのフラグ

            switch (GetKeyMode())
            {
                // A digit after Enter or a clear starts a new calculation: Result is zeroed and
                // the digit becomes the whole operand.
                case KEYMODE.RESULTDISPLAY:
                case KEYMODE.NOP:
                    Result = 0; // 結果の数をリセット
                    SetOperand(key); // 被演算数に初めの数を持ってくる
                    break;

                // After an operator, Result already holds the left side, so only the operand is
                // replaced.
                case KEYMODE.OPERATORDISPLAY:
                    SetOperand(key); // 被演算数に初めの数を持ってくる
                    break;

                case KEYMODE.INPUT1:
                    // A second decimal point is ignored, because Decimalplace is already non-zero.
                    if (key == 10) // 小数点が押されたとき
                    {
                        if (Decimalplace == 0)
                        {
                            Decimalplace = 1;  // 小数が使われていなければ、小数桁を有効に
                        }
                    }
                    else // 数字ボタンが押されたとき
                    {
                        switch (Decimalplace)
                        {
                            case 0: // 小数点以上のとき
                                try
                                {
                                    // A zero operand takes the digit directly: Math.Sign(0) is 0,
                                    // so the general formula below would drop the digit.
                                    if (Operand == 0)
                                    {
                                        Operand = key;
                                    }
                                    else
                                    {
                                        // Multiplying the digit by the sign keeps negative numbers
                                        // growing away from zero: -12 followed by 3 gives -120 +
                                        // (-1 × 3) = -123.
                                        Operand = Operand * 10 + System.Math.Sign(Operand) * key;
                                    }
                                }
                                catch (System.OverflowException)
                                {
                                    // On decimal overflow the assignment never happens, so Operand
                                    // keeps its old value; that value is redrawn in red and the
                                    // final redraw is skipped.
                                    DisplayOperand(Brushes.Red);
                                    DisplayOperandFlag = false;
                                }
                                break;

                            // Decimalplace 16 means 15 fraction digits are already in, as many as
                            // the F15 display format holds, so the digit is refused and the value
                            // is shown in red.
                            case 16: // 最大限の小数桁を使い切ったとき
                                DisplayOperand(Brushes.Red);
                                DisplayOperandFlag = false;
                                break;

                            default: // 小数桁の桁数を、求めてそれを加算する。
                                // Place value of the new digit, 10 to the power -Decimalplace,
                                // computed in double and converted. For 1.2 with Decimalplace 2,
                                // the digit 5 adds 0.01 × 5 to give 1.25, and Decimalplace becomes
                                // 3.
                                decimal DecimalplaceVal = (decimal)System.Math.Pow(10, -1 * Decimalplace);
                                // Zero again needs its own path because of Math.Sign(0): after
                                // "0." the digit 5 gives 0.1 × 5 = 0.5.
                                if (Operand == 0)
                                {
                                    Operand = DecimalplaceVal * key;
                                }
                                else
                                {
                                    Operand = Operand + System.Math.Sign(Operand) * DecimalplaceVal * key;
                                }

                                Decimalplace++;
                                break;
                        }
                    }
                    break;

                // After a whole value was placed (memory, paste, root, log pick), a digit replaces
                // it instead of extending it.
                case KEYMODE.INPUT2:
                    SetOperand(key);
                        // 被演算数に数を持ってくる
                    break;
            }
            // もしオーバフローして、Operandの値が新たに決定していないときは、表示をしない
            if (DisplayOperandFlag)
            {
                DisplayOperand();
            }

            // Each call ends in INPUT1; coming from INPUT2, PreKeyMode is kept as SetKeyMode
            // describes.
            SetKeyMode(KEYMODE.INPUT1);
        }
    
        // 被演算数にKEYの値をセットするメソッド
        private void SetOperand(int key)
        {
            // The decimal point starts operand 0 with the fraction open (Decimalplace 1); a digit
            // starts an integer operand with no point.
            if (key == 10) // 小数点が押されたとき
            {
                Operand = 0;
                Decimalplace = 1;
            }
            else
            {
                Operand = key;
                Decimalplace = 0;
            }
        }


        // 最新のモニタの状態をDISPLAYWINDOWへデフォルトカラー表示するメソッド
        private void DisplayOperand()
        {
            // デフォルトのカラー指定
            DisplayOperand(this.CalWindowDefalutColor);
        }

        // 最新のモニタの状態を色を指定してDISPLAYWINDOWへ表示するメソッド
        private void DisplayOperand(Brush CharBrush)
        {
            // Formats Operand with 15 fraction digits, then cuts the string back to what has been
            // typed. Without commas, 123 formats as "123.000000000000000" (19 characters), and
            // Decimalplace 0 removes the last 15, leaving "123.".
            String buf;

            // とりあえずOperandに関しては、16文字最大で表示する指定にしてみる
            if (CommaEdit != true)
            { // カンマを付ける編集ではないとき
                buf = String.Format("{0:F15}", this.Operand);
            }
            else
            { // カンマを付けるように編集するとき
                // CurrencySymbolを抑制する位置情報
                System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo("ja-JP", false);
                System.Globalization.CultureInfo ci2 = (System.Globalization.CultureInfo)ci.Clone();

                // The symbol is blanked on the clone, so C15 gives digit grouping and 15 decimals
                // with no currency sign.
                ci2.NumberFormat.CurrencySymbol = "";

                // 先頭の¥マークも取りたいので、C15で処理する
                buf = this.Operand.ToString("C15", ci2);
            }

            String buf2;
            Int32 length = buf.Length;

            // Decimalplace decides how much of the 15-digit fraction stays on screen.
            switch (Decimalplace)
            {                
                // Removing 15 characters keeps the point, so an integer operand shows with a
                // trailing ".".
                case 0: // 小数点以上の場合
                    buf2 = buf.Remove(length - 15);
                    break;

                case 16: // 仕方が無いので最大値を超えた桁も削って全て小数点以下で表示し、当然赤色で。
                    buf2 = buf;
                    break;

                // Keeps Decimalplace - 1 fraction digits. 1.25 with Decimalplace 3 is
                // "1.250000000000000" (17 characters), and Remove(17 - 16 + 3 = 4) leaves "1.25";
                // Decimalplace 1 removes 15 characters, like case 0.
                default:
                    buf2 = buf.Remove(length - 16 + Decimalplace);
                    break;
            }
            CalWindow.Foreground = CharBrush;

            ///////////////////表示枠をはみ出して表示しない部分の処理///////
            // 表示枠の桁数より、作成した文字列が大きいときは切り出す。
            int l = (this.CommaEdit) ? 18 : 17;
            // The display holds 17 characters, or 18 with commas. Longer strings keep their
            // rightmost part, so the fraction and the newest digits stay visible and the leading
            // digits are dropped; a 20-character string loses its first 3.
            int e = buf2.Length - l;
            if (e > 0)
            {
                buf2 = buf2.Substring(e);
            }

            CalWindow.Text = buf2;
        }

        // 結果を表示するためのDisplayOperand。小点以下の有効桁の小数部に記録された全ての
        // 小数を表示しようとするため、精度の問題のため、小数部が記録された桁に上限もうけなおす
        private void DisplayOperand2()
        { //
            // Used when a whole value is placed into Operand (memory read, paste, root, log pick).
            // Unlike DisplayOperand, it shows every significant fraction digit by stripping
            // trailing zeros from the F15 or C15 string, and then sets Decimalplace to match.
            String buf;

            if (CommaEdit != true)
            { // カンマを付ける編集ではないとき
                buf = String.Format("{0:F15}", this.Operand);
            }
            else
            { // カンマを付けるように編集するとき
                // CurrencySymbolを抑制する位置情報
                System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo("ja-JP", false);
                System.Globalization.CultureInfo ci2 = (System.Globalization.CultureInfo)ci.Clone();

                ci2.NumberFormat.CurrencySymbol = "";

                // 先頭の¥マークも取りたいので、C15で処理する
                buf = this.Operand.ToString("C15", ci2);
            }

            // 小数部が"0"の列が続く限り除去する。桁数を限界の数値を使わないようにして、上の不具合を解消する
            string buf2 = System.Text.RegularExpressions.Regex.Replace(buf, "0+$", "");

            // The placed value's fraction digits set Decimalplace as if typed, so +/-, "," and
            // backspace redraw it through DisplayOperand without losing the fraction.
            int digits = 15 - (buf.Length - buf2.Length);
            // 1.25 formats as "1.250000000000000", 13 zeros go, digits = 2, and Decimalplace = 3.
            // For 5, all 15 zeros go, which leaves "5." and Decimalplace 0.
            Decimalplace = (digits == 0) ? 0 : digits + 1;

            // Uses the default color on every call, so red left by an earlier error is cleared.
            CalWindow.Foreground = this.CalWindowDefalutColor;
            CalWindow.Text = buf2;
        }

        // 演算記号が押されたときの処理
        private void OperationKey(OPERATORKIND operatorkey)
        { 
            // An operator before the first digit is ignored, so nothing is logged and Operator
            // stays as it was.
            switch (GetKeyMode())
            {
                case KEYMODE.NOP:
                    return; // 電源投入直後は、何もしない

                case KEYMODE.INPUT1:
                case KEYMODE.INPUT2:
                    // 結果が先行して割り当てられていないとき
                    if (this.PreKeyMode == KEYMODE.NOP || this.PreKeyMode == KEYMODE.RESULTDISPLAY)
                    {
                        // With no pending operator, the operand becomes the left side. Otherwise
                        // Calc applies the pending Operator, so 2 + 3 followed by × makes Result 5
                        // before × is stored.
                        Result = Operand;
                    }
                    else
                    {
                        // 計算する
                        Calc();
                    }
                    // ログを追加 
                    LogDataCalc.AddResult(Result, CommaEdit);
                    // Brings the newest log entry into view after the result is added.
                    LogListScrollViewer.ScrollToRightEnd();
                    LogDataCalc.AddOperator(OperatorChar(operatorkey));
                    break;

                // A repeated operator adds another operator entry but no result, and the last one
                // pressed replaces Operator below.
                case KEYMODE.OPERATORDISPLAY:
                    // 演算子を錯誤して複数回入力したとき、演算子に関するログだけ付加する
                    LogDataCalc.AddOperator(OperatorChar(operatorkey));
                    break;

                // After Enter, the result continues as the left side of a new operation, so 5 = +
                // 2 = gives 7.
                case KEYMODE.RESULTDISPLAY:
                    // 直前の計算結果をログに追加する
                    LogDataCalc.AddResult(Result, CommaEdit);
                    LogListScrollViewer.ScrollToRightEnd();
                    // 入力された記号に応じて、演算がなされているので、それもログに付加する
                    LogDataCalc.AddOperator(OperatorChar(operatorkey));
                    break;
               
            }

            // Stored in every mode except NOP, which returned above; SetKeyMode then records the
            // mode being left as PreKeyMode.
            Operator = operatorkey;
            SetKeyMode(KEYMODE.OPERATORDISPLAY);
        }
        // 演算記号に応じて、表示文字を返すメソッド
        private String OperatorChar(OPERATORKIND operatorkey)
        {


            // NOP gives a space and unknown values a question mark, so the log always receives a
            // one-character string.
            switch (operatorkey)
            {
                case OPERATORKIND.PLUS: return "+";
                case OPERATORKIND.MINUS: return "-";
                case OPERATORKIND.MULTI: return "*";
                case OPERATORKIND.DEVIDE: return "/";
                case OPERATORKIND.NOP: return " ";
                default: return "?";
            }
        }


        // 計算をおこない、結果を出力し、エラーが発生したときはFalseを返す
        private bool Calc()
        {
            // 前回の被演算子と演算記号、今回の被演算子のログを全て付加する
            LogDataCalc.AddOperand(Operand, CommaEdit);
            // The operand was logged before the arithmetic, so it appears even when the operation
            // fails. Decimal arithmetic throws before the assignment, so on overflow or division
            // by zero Result keeps its previous value, that value is shown in red, and no result
            // entry is logged.
            try
            {
                // With Operator NOP no case matches; Result stays unchanged but is still logged
                // and redrawn.
                switch (Operator)
                {
                    case OPERATORKIND.PLUS: Result += Operand; break;
                    case OPERATORKIND.MINUS: Result -= Operand; break;
                    case OPERATORKIND.MULTI: Result *= Operand; break;
                    // A zero operand throws DivideByZeroException, which is caught below.
                    case OPERATORKIND.DEVIDE: Result /= Operand; break;
                }

                // ログを追加する
                LogDataCalc.AddResult2(Result, CommaEdit);
            }
            catch (System.OverflowException)
            {
                DisplayResult(Brushes.Red);
                return false;
            }
            catch (System.DivideByZeroException)
            {
                DisplayResult(Brushes.Red);
                return false;
            }

            // Success redraws in the default color, which clears an earlier red.
            DisplayResult();
            return true;
        }


        // Resultの内容を、DisplayWindowに色指定なしで表示する
        private void DisplayResult()
        {
            DisplayResult(this.CalWindowDefalutColor);
        }
        // Resultの内容を、DisplayWindowに色指定して表示する
        private void DisplayResult(Brush CharBrush)
        {
            // Shows Result with trailing fraction zeros stripped instead of cutting by
            // Decimalplace, since Result was never typed digit by digit: 7 shows as "7." and 2.5
            // as "2.5". No length cut is applied here.
            String buf;
            if (!CommaEdit)
            { // カンマを付ける編集ではないとき
                buf = String.Format("{0:F15}", this.Result);
            }
            else
            { // カンマを付けるように編集するとき
                // CurrencySymbolを抑制する位置情報
                System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo("ja-JP", false);
                System.Globalization.CultureInfo ci2 = (System.Globalization.CultureInfo)ci.Clone();

                ci2.NumberFormat.CurrencySymbol = "";

                // 先頭の¥マークも取りたいので、C15で処理する
                buf = this.Result.ToString("C15", ci2);
            }

            // 小数部が"0"の列が続く限り除去する。桁数を限界の数値を使わないようにして、上の不具合を解消する
            string buf2 = System.Text.RegularExpressions.Regex.Replace(buf, "0+$", "");
            CalWindow.Foreground = CharBrush;
            CalWindow.Text = buf2;
        }

        // 評価を行う
        private void ReslutKey()
        {
            // Acts only while an operand is being entered; Enter repeated, Enter right after an
            // operator, and Enter before any input do nothing.
            switch (GetKeyMode())
            {
                case KEYMODE.INPUT1:
                case KEYMODE.INPUT2:
                    // 結果が先行して割り当てられていないとき
                    if (this.PreKeyMode == KEYMODE.NOP || this.PreKeyMode == KEYMODE.RESULTDISPLAY)
                    {
                        // With no operator pending, Enter simply takes the operand as the result;
                        // nothing is logged or redrawn, since the display already shows that
                        // value.
                        Result = Operand;
                    }
                    else
                    {
                        // 演算子が入力済みなので、計算する
                        Calc();
                    }
                    //イコールのときは、OperatorはNOPにしておく
                    Operator = OPERATORKIND.NOP;
                    // RESULTDISPLAY makes a following digit start over and a following operator
                    // continue from Result.
                    SetKeyMode(KEYMODE.RESULTDISPLAY);
                    break;


                case KEYMODE.RESULTDISPLAY:break;
                case KEYMODE.OPERATORDISPLAY:break;
                case KEYMODE.NOP:
                    break;
            }
        }

        // All Clearボタンが押されたとき
        private void OnClickAC(object sender, System.Windows.RoutedEventArgs e)
        {
            // The same full reset as at load, memory and both logs included.
            AllClear();
        }

        // Clear Entryボタンが押されたとき
        private void OnClickCE(object sender, System.Windows.RoutedEventArgs e)
        {
            // Editing functions return early while LogList is enabled for browsing.
            if (LogList.IsEnabled) return;

            switch (GetKeyMode())
            {
                // After Enter, CE zeroes the result and forgets the operator, while the mode stays
                // RESULTDISPLAY.
                case KEYMODE.RESULTDISPLAY:
                    //結果のクリア。
                    this.Result = 0;
                    DisplayResult();
                    Operator = OPERATORKIND.NOP;
                    break;

                // After an operator, CE shows 0 but keeps the mode, so Result and Operator stay
                // intact and the next digit still replaces the operand.
                case KEYMODE.OPERATORDISPLAY:
                    // 演算子が表示されているときのCEキーは、被演算子の値を"0"にする
                    this.Operand = 0;
                    Decimalplace = 0;
                    DisplayOperand();
                    break;

                // While typing, the operand is cleared and the mode returns to the one before
                // typing began: after "5 + 3" that is OPERATORDISPLAY, so the next digit starts a
                // fresh right operand for the +.
                default:
                    // 入力された被演算子の値をクリアする
                    this.Operand = 0;
                    Decimalplace = 0;
                    DisplayOperand();
                    SetKeyMode(GetPreKeyMode());
                    break;
            }
        }

        // 「+/-」が押されたとき
        private void OnClickSignSwitch(object sender, System.Windows.RoutedEventArgs e)
        {
            // Flips whichever value is shown: the operand while typing, or the result after Enter.
            // Before any input and right after an operator it does nothing. Decimalplace is kept,
            // so the redraw keeps the typed fraction length.
            if (LogList.IsEnabled) return;

            switch (GetKeyMode())
            {
                case KEYMODE.NOP:
                    break;

                case KEYMODE.INPUT1:
                case KEYMODE.INPUT2:
                    this.Operand *= -1;
                    DisplayOperand();
                    break;

                case KEYMODE.RESULTDISPLAY:
                    this.Result *= -1;
                    DisplayResult(); 
                    break;

                case KEYMODE.OPERATORDISPLAY:
                    break;
            }
        }

        // ""000"キーが押されたとき
        private void OnClickZero(object sender, System.Windows.RoutedEventArgs e)
        {
            // The 000 key multiplies by 1000 only while an integer is being typed, so 12 becomes
            // 12000; once a decimal point is in, the key does nothing.
            if (LogList.IsEnabled) return;

            // 被演算子を入力しているとき、画面に表示されている値を"ｘ1000"
            if (KeyMode == KEYMODE.INPUT1 || KeyMode == KEYMODE.INPUT2)
            {
                if (Decimalplace == 0)
                {
                    try
                    {
                        Operand *= 1000;
                    }
                    catch (System.OverflowException)
                    {
                        // On overflow Operand is unchanged and is redrawn in red.
                        DisplayOperand(Brushes.Red);
                        return;
                    }

                    DisplayOperand();
                }
            }
        }

        // ","キーが押されたとき
        private void OnClickComma(object sender, System.Windows.RoutedEventArgs e)
        {
            // Toggles grouping and redraws at once; only the display text changes and the stored
            // numbers stay the same. Outside the typing modes Result is shown, in NOP and
            // OPERATORDISPLAY too.
            if (LogList.IsEnabled) return;

            // カンマの編集モードを切り替て
            if (CommaEdit)
            {
                CommaEdit = false;
            }
            else
            {
                CommaEdit = true;
            }

            // 被演算子を入力しているときは被演算子を、それ以外は結果を表示する
            if (KeyMode == KEYMODE.INPUT1 || KeyMode == KEYMODE.INPUT2)
            {
                DisplayOperand();
            }
            else
            {
                DisplayResult();
            }

        }

        // "←"（BackSpace）キーが押されたとき
        private void OnClickBS(object sender, System.Windows.RoutedEventArgs e)
        {
            // Removes the last typed digit while typing; other modes ignore the key.
            if (LogList.IsEnabled) return;

            // 被演算子の入力中なら
            if (KeyMode == KEYMODE.INPUT1 || KeyMode == KEYMODE.INPUT2)
            {
                if (Decimalplace == 0 || Decimalplace == 1)
                {
                    // 小数点以上、もしくは小数点以下1桁めなら、整数部の一番下の桁を消去する
                    this.Operand = decimal.Truncate(Operand / 10);
                    // With Decimalplace 1 only the point was typed, so the last integer digit goes
                    // as well: "123." becomes 12. decimal.Truncate rounds toward zero, so -123
                    // becomes -12.
                    Decimalplace = 0;
                    DisplayOperand();
                }
                else
                {
                    // 小数点以下2桁め以降なら、一つの桁を消去する。少し複雑
                    decimal Decimalnum;
                    decimal Decimalfrac;

                    // 小数部の抽出のみを行って、Decimalnumに格納する。
                    decimal buf = decimal.Abs(Operand);
                    // Works on the absolute value and subtracts with the operand's sign at the
                    // end, so negative numbers lose the digit the same way. The next steps trace
                    // 1.25 with Decimalplace 3.
                    Decimalnum = buf - decimal.Truncate(buf);

                    // 消去したい桁を小数部の一番上に持ってくる
                    for (int i = 0; i < Decimalplace - 2; i++)
                    {
                        // Shifts left Decimalplace - 2 places, bringing the last typed digit just
                        // below the point: 0.25 × 10 = 2.5.
                        Decimalnum *= 10;
                    }
                    
                    // 持ってきた桁の数値を取り出して、実際の消去を行う
                    Decimalfrac = (Decimalnum - decimal.Truncate(Decimalnum)) * 10;
                    // Decimalfrac is that digit, (2.5 - 2) × 10 = 5, scaled back to its place
                    // 10^-(Decimalplace-1) = 0.01. Then 0.05 is subtracted, 1.25 becomes 1.20 with
                    // Decimalplace 2, and the display shows "1.2".
                    double val = System.Math.Pow(10, -1 * (Decimalplace - 1)) * (double)Decimalfrac;
                    
                    // 被演算子の符号に合わせて、その桁の値を減算する
                    Operand -= (decimal)(System.Math.Sign(Operand) * val);
                    
                    Decimalplace--;

                    DisplayOperand();
                }
            }
        }

        // "Memory+"キーが押されたとき
        private void OnClickMPlus(object sender, System.Windows.RoutedEventArgs e) {
            // Adds the operand while typing, and otherwise adds Result (in NOP and OPERATORDISPLAY
            // too). The memory log gets the "+", the added value and the new memory, first as
            // AddResult2 and then as AddResult. KeyMode is not changed.
            if (LogList.IsEnabled) return;

            LogDataMemory.AddOperator("+");

            if (KeyMode == KEYMODE.INPUT1 || KeyMode == KEYMODE.INPUT2) {
                Memory = Memory + Operand;
                LogDataMemory.AddOperand(Operand, CommaEdit);
            } else {
                Memory = Memory + Result;
                LogDataMemory.AddOperand(Result, CommaEdit);
            }
            // ログを追加
            LogDataMemory.AddResult2(Memory, CommaEdit);
            LogDataMemory.AddResult(Memory, CommaEdit);
        }

        // "Memory-"キーが押されたとき
        private void OnClickMMinus(object sender, System.Windows.RoutedEventArgs e) {
            // Mirror of Memory+ with subtraction; "-" is logged first.
            if (LogList.IsEnabled) return;

            LogDataMemory.AddOperator("-");

            if (KeyMode == KEYMODE.INPUT1 || KeyMode == KEYMODE.INPUT2) {
                Memory = Memory - Operand;
                LogDataMemory.AddOperand(Operand, CommaEdit);
            } else {
                Memory = Memory - Result;
                LogDataMemory.AddOperand(Result, CommaEdit);
            }
            LogDataMemory.AddResult2(Memory, CommaEdit);
            LogDataMemory.AddResult(Memory, CommaEdit);
        }

        // "Memoryクリア"キーが押されたとき
        private void OnClickMClear(object sender, System.Windows.RoutedEventArgs e) {
            // Clearing a memory that is already zero adds no log entry. While typing in INPUT1,
            // the key also switches to INPUT2, so the next digit starts a new operand; PreKeyMode
            // is kept.
            if (LogList.IsEnabled) return;

            // 現状から明らかに変わるときのみログに追加する
            if (Memory != 0) {
                Memory = 0;
                // ログを追加
                LogDataMemory.AddResult(Memory, CommaEdit);
            }

            // 被演算子を入力していたとき
            if (KeyMode == KEYMODE.INPUT1) {
                // 入力をINPUT2つまり、入力した値を表示、操作できる形に切り替える
                SetKeyMode(KEYMODE.INPUT2);
            }
        }

        // "Memory Read"キーが押されたとき
        private void OnClickMRead(object sender, System.Windows.RoutedEventArgs e) {
            // The memory becomes the operand and is shown with all its fraction digits through
            // DisplayOperand2, which also sets Decimalplace. INPUT2 makes the next digit replace
            // it.
            if (LogList.IsEnabled) return;

            Operand = Memory;
            DisplayOperand2();
            this.SetKeyMode(KEYMODE.INPUT2);
        }

        // "√"キーが押されたとき
        private void OnClickRoot(object sender, System.Windows.RoutedEventArgs e) {
            // The square root goes through double, so long decimals lose precision. A negative
            // input gives NaN, and casting NaN back to decimal throws OverflowException; the
            // assignment is then skipped and the old value is shown in red.
            if (LogList.IsEnabled) return;

            if (KeyMode == KEYMODE.INPUT1 || KeyMode == KEYMODE.INPUT2) {
                try {
                    Operand = (decimal)System.Math.Sqrt((double)Operand);
                } catch (System.OverflowException) {
                    DisplayOperand(Brushes.Red);
                    return;
                }
                DisplayOperand2();
                // After a root the operand counts as a placed value, so the next digit replaces
                // it.
                SetKeyMode(KEYMODE.INPUT2);
            } else if (KeyMode == KEYMODE.RESULTDISPLAY) {
                try {
                    // After Enter the root replaces Result and the mode stays RESULTDISPLAY; in
                    // NOP and OPERATORDISPLAY the key does nothing.
                    Result = (decimal)System.Math.Sqrt((double)Result);
                } catch (System.OverflowException) {
                    DisplayResult(Brushes.Red);
                    return;
                }
                DisplayResult();
            }
        }

        // "Log Change"キーが押されたとき
        private void OnClickLogChange(object sender, System.Windows.RoutedEventArgs e) {
            // 計算ログが空で、ログリストが操作可能なときは何もしない
            if (LogDataCalc.Count == 0 && LogList.IsEnabled) return;

            // 現状のログリストからバインディングを消去する
            BindingOperations.ClearBinding(LogList, ItemsControl.ItemsSourceProperty);

            // LogFlag chooses the direction of the swap. The memory view lights
            // MemoryModeIndicator and the calculation view makes it transparent. Unlike the
            // editing functions, this runs while the list is enabled too, unless the calculation
            // log is empty.
            if (LogFlag == LOGKIND.CALC) {

                // ログモードをメモリ表示へ切り替える
                LogList.SetBinding(ItemsControl.ItemsSourceProperty, BindingLogDataMemory);
                MemoryModeIndicator.Foreground = (Brush)this.Resources["MemoryModeIndicatorBrush"];
                MemoryModeIndicator.Background = (Brush)this.Resources["LogListDisableBrush"];
                this.LogFlag = LOGKIND.MEMORY;
            } else {

                // ログモードを計算ログ表示へ切り替える
                LogList.SetBinding(ItemsControl.ItemsSourceProperty, BindingLogDataCalc);

                MemoryModeIndicator.Foreground = Brushes.Transparent;
                MemoryModeIndicator.Background = Brushes.Transparent;
               
                this.LogFlag = LOGKIND.CALC;            
            }
        }

        // "Copy"キーが押されたとき
        private void OnClickCopy(object sender, System.Windows.RoutedEventArgs e)
        {
            // Copies the display text minus any trailing decimal point, so "123." copies as "123";
            // grouping commas in comma mode stay in the text.
            if (LogList.IsEnabled) return;
            
            char[] delimiter = {'.'};
            string str = CalWindow.Text;
            str = str.TrimEnd(delimiter);

            // 表示されていた文字列をクリップボードに記録する
            System.Windows.Clipboard.SetText(str, System.Windows.TextDataFormat.Text);
        }

        // "Paste"キーが押されたとき
        private void OnClickPaste(object sender, System.Windows.RoutedEventArgs e)
        {
            // Clipboard text is parsed with the current culture. When it does not parse, TryParse
            // yields 0 and 0 is placed. The value is shown through DisplayOperand2 and entered as
            // INPUT2.
            if (LogList.IsEnabled) return;
            
            decimal Value;
            string str = System.Windows.Clipboard.GetText(System.Windows.TextDataFormat.Text);
            decimal.TryParse(str,out Value);
            Operand = Value;
            DisplayOperand2();
            this.SetKeyMode(KEYMODE.INPUT2);    
        }
    
        // "_"キーが押されたとき
        private void OnClickMinimize(object sender, System.Windows.RoutedEventArgs e)
        {
            // Also reached from O and the minimize command.
            BaseWindow.WindowState = WindowState.Minimized;

        }
        
        // ピンのキーが押されたとき
        private void OnClickPushPin(object sender, System.Windows.RoutedEventArgs e)
        {
            // Toggles always-on-top and swaps the pin icon geometry to match; also reached from P,
            // Pause and the push-pin command.
            if (BaseWindow.Topmost)
            {
                BaseWindow.Topmost = false;
                ((Path)PushPin_button.Content).Data = (PathGeometry)this.Resources["PushPinOffGeometry"];
            }
            else
            {
                BaseWindow.Topmost = true;
                ((Path)PushPin_button.Content).Data = (PathGeometry)this.Resources["PushPinOnGeometry"];
            }            
        }

        // "Small"キーが押されたとき
        private void OnClickSmall(object sender, System.Windows.RoutedEventArgs e)
        {
            // Toggles between the normal look and the small transparent one by swapping styles on
            // the window, log list, cover and buttons. The parts that styles do not carry are set
            // by hand in each direction.
            if (this.SizeFlag == CALCSIZE.NORMAL)
            { 

                MyWindow.Style = (Style)this.Resources["TransparentMyWindow"];
                LogList.Style = (Style)this.Resources["TransparentLogList"];
                LogListCover.Style = (Style)this.Resources["TransparentGlassCover"];
                // The highlight gets no style swap, so its brushes are blanked directly here and
                // set back to white on return.
                LogListHighLight.Stroke = Brushes.Transparent;
                LogListHighLight.Fill = Brushes.Transparent;                
                // The memory indicator is hidden whatever LogFlag says; the return path recomputes
                // it from LogFlag.
                MemoryModeIndicator.Foreground = Brushes.Transparent;
                MemoryModeIndicator.Background = Brushes.Transparent;

                Close_button.Style = (Style)this.Resources["TransparentButton"];
                Clear_button.Style = (Style)this.Resources["TransparentButton"];
                CE_button.Style = (Style)this.Resources["TransparentButton"];
                MemoryClear_button.Style = (Style)this.Resources["TransparentButton"];
                MemoryPlus_button.Style = (Style)this.Resources["TransparentButton"];
                SignSwitch_Button.Style = (Style)this.Resources["TransparentButton"];
                MemoryRead_button.Style = (Style)this.Resources["TransparentButton"];
                MemoryMinus_button.Style = (Style)this.Resources["TransparentButton"];
                Copy_button.Style = (Style)this.Resources["TransparentButton"];
                Comma_button.Style = (Style)this.Resources["TransparentButton"];
                Zero_button.Style = (Style)this.Resources["TransparentButton"];
                Paste_button.Style = (Style)this.Resources["TransparentButton"];
                Root_button.Style = (Style)this.Resources["TransparentButton"];
                LogChange_button.Style = (Style)this.Resources["TransparentButton"];
                ScrollOn_button.Style = (Style)this.Resources["TransparentButton"];

                ((Path)Small_button.Content).Data 
                    = (PathGeometry)this.Resources["NormalButtonGeometry"];               

                // Open browsing is closed when shrinking, and focus goes back to InputDummy so
                // keys reach the calculator; the cover sizes are written back only when returning
                // to normal.
                if (LogList.IsEnabled)
                {
                    LogList.IsEnabled = false;
                    LogList.Focusable = false;
                    InputDummy.Focus();
                }

                this.SizeFlag = CALCSIZE.SMALL;
            }
            else
            { // SMALLからNORMALになったとき

                // Returning to normal reapplies the normal styles and colors the indicator from
                // LogFlag.
                MyWindow.Style = (Style)this.Resources["NormalMyWindow"];
                if ( LogFlag == LOGKIND.CALC)
                {
                    MemoryModeIndicator.Foreground = Brushes.Transparent;
                    MemoryModeIndicator.Background = Brushes.Transparent;
                }
                else
                { 
                    MemoryModeIndicator.Foreground = (Brush)this.Resources["MemoryModeIndicatorBrush"];
                    MemoryModeIndicator.Background = (Brush)this.Resources["LogListDisableBrush"];
                }
                LogList.Style = (Style)this.Resources["NormalLogList"];
                LogListCover.Style = (Style)this.Resources["GlassCover"];

                // Styleにないデータで退避変数にはいっているもの
                LogListCover.Width = LogListCoverWidthSave;
                LogListCover.Height = LogListCoverHeightSave;
                LogListHighLight.Stroke = Brushes.White;
                LogListHighLight.Fill = Brushes.White;
                LogListHighLight.Width = LogListHighLightWidthSave;
                LogListHighLight.Height = LogListHighLightHeightSave;

                // Small_button, Minmize_button and PushPin_button are in neither list;
                // DisplayRowColorChange sets their styles from focus.
                Close_button.Style = (Style)this.Resources["NormalButton"];
                Clear_button.Style = (Style)this.Resources["NormalButton"];
                CE_button.Style = (Style)this.Resources["NormalButton"];
                MemoryClear_button.Style = (Style)this.Resources["NormalButton"];
                MemoryPlus_button.Style = (Style)this.Resources["NormalButton"];
                SignSwitch_Button.Style = (Style)this.Resources["NormalButton"];
                MemoryRead_button.Style = (Style)this.Resources["NormalButton"];
                MemoryMinus_button.Style = (Style)this.Resources["NormalButton"];
                Copy_button.Style = (Style)this.Resources["NormalButton"];
                Comma_button.Style = (Style)this.Resources["NormalButton"];
                Zero_button.Style = (Style)this.Resources["NormalButton"];
                Paste_button.Style = (Style)this.Resources["NormalButton"];
                Root_button.Style = (Style)this.Resources["NormalButton"];
                LogChange_button.Style = (Style)this.Resources["NormalButton"];
                ScrollOn_button.Style = (Style)this.Resources["NormalButton"];

                ((Path)Small_button.Content).Data 
                    = (PathGeometry)this.Resources["SmallButtonGeometry"];

                this.SizeFlag = CALCSIZE.NORMAL;

                // The scroll to the right end is posted at Background priority, so it runs after
                // the style change has been laid out; RightScrollHandler then looks up the
                // ScrollViewer again.
                Small_button.Dispatcher.BeginInvoke( 
                    DispatcherPriority.Background,
                    new RigthScrollDelegae(RightScrollHandler)); 
            }
        }

        // 表示の更新が済んでから、LogListを右端までスクロールさせるためのデリゲート
        public delegate void RigthScrollDelegae();
        /// <summary>
        /// The ScrollViewer is fetched again because the style change on LogList may have rebuilt
        /// its visual tree. Only a found one replaces LogListScrollViewer; otherwise the display
        /// shows a short notice and the old reference stays.
        /// </summary>
        public void RightScrollHandler()
        {
            // LogListのスクロールコントロールを取得しなおす
            ScrollViewer SV = ItemsControlUtil.GetScrollViewer(LogList);
            if (SV == null)
            {
                // 全てのUnitLogのスクロールview(スクロールコントロール?)が見つからないとき
                CalWindow.Text = "SVNF NtoS";
                return;
            }

            LogListScrollViewer = SV;

            LogListScrollViewer.ScrollToRightEnd();
        }

        // "ログスクロールオン"ボタンが押されたとき
        private void OnClickScrollOn(object sender, System.Windows.RoutedEventArgs e)
        {
            // スモールモードのときは、スクロールオンにしない
            if (SizeFlag == CALCSIZE.SMALL) return;

            // Toggles browsing of the log list. Opening it shrinks the cover to zero, enables the
            // list and gives it focus so entries can be picked. Closing it restores the cover and
            // returns focus to InputDummy. Small size never opens it.
            if (LogList.IsEnabled)
            {
                // スクロールオフにするときは、ログを先頭から右端までスクロールしなおす
                if (((LogData)LogList.ItemsSource).Count!=0)
                {
                    // Reached only with at least one entry, so Items[0] exists; ScrollToRightEnd
                    // then shows the newest end.
                    LogList.ScrollIntoView(LogList.Items[0]); // スクロールを入力時もどす
                    LogListScrollViewer.ScrollToRightEnd();
                }
                LogListCover.Width = LogListCoverWidthSave;
                LogListCover.Height = LogListCoverHeightSave;
                LogListHighLight.Width = LogListHighLightWidthSave;
                LogListHighLight.Height = LogListHighLightHeightSave;

                // ログリストを操作できないようにする
                LogList.IsEnabled = false;
                LogList.Focusable = false;

                // Tabキーなどで、まだフォーカスが取れるので無理やり取る
                InputDummy.Focus();
            }
            else
            {
                // An empty log cannot be opened for browsing.
                if (((LogData)LogList.ItemsSource).Count == 0) return;

                // カバーを外して、ログリストを選択、操作できるようにする
                LogListCover.Width = 0;
                LogListCover.Height = 0;
                LogListHighLight.Width = 0;
                LogListHighLight.Height = 0;
                LogList.IsEnabled= true;
                LogList.Focusable = true;
                LogList.Focus();
            }          
        }

        // "ホーム表示"キーが押されたとき。ただし、Smallのコントロールも兼ねる
        private void OnClickHome(object sender, System.Windows.RoutedEventArgs e)
        {
            // Toggles between the home point of the current size and the last position away from
            // it. In normal size at (300, 200), Home saves (300, 200) and jumps to (0, 0), and
            // Home again restores (300, 200). The home test is an exact match, so a window one
            // unit off home counts as away.
            if ( this.SizeFlag == CALCSIZE.NORMAL)
            {
                // 通常表時ホーム状態かどうか判定
                if (BaseWindow.Left == NORMALHOMEPOSISON.X && BaseWindow.Top == NORMALHOMEPOSISON.Y)
                {
                    // ホーム状態からホーム表示キーを押されたときは、退避させておいた表示位置に
                    BaseWindow.Left = WinPositonSave.X;
                    BaseWindow.Top = WinPositonSave.Y;
                }
                else
                {
                    // ホーム状態でなく、ホーム表示キーを押されたら、退避だけさせて、ホーム位置へ
                    WinPositonSave.X = BaseWindow.Left;
                    WinPositonSave.Y = BaseWindow.Top;
                    BaseWindow.Left = NORMALHOMEPOSISON.X;
                    BaseWindow.Top = NORMALHOMEPOSISON.Y;
                }
            }
            else
            {
                // スモール表時ホーム状態かどうか判定
                if (BaseWindow.Left == SMALLHOMEPOSISON.X && BaseWindow.Top == SMALLHOMEPOSISON.Y)
                {
                    // ホーム状態からホーム表示キーが押されたときは、退避させておいた表示位置に
                    BaseWindow.Left = WinPositonSave.X;
                    BaseWindow.Top = WinPositonSave.Y;
                }
                else
                {
                    // ホーム状態でなく、ホーム表示キーを押されたら、退避だけさせて、ホーム位置へ
                    WinPositonSave.X = BaseWindow.Left;
                    WinPositonSave.Y = BaseWindow.Top;
                    BaseWindow.Left = SMALLHOMEPOSISON.X;
                    BaseWindow.Top = SMALLHOMEPOSISON.Y;
                }
            }
        }

        // "↑"キーが押されたとき。ウインドウを上へ移動する（Smallのコントロールも兼ねる）
        private void OnClickUp(bool ctrlkey)
        {
            // Ctrl moves by one unit; otherwise the step is one window height for the current
            // size, 148 in normal and 20 in small, so Top 500 becomes 352 in normal size.
            if (ctrlkey)
            {
                BaseWindow.Top -= 1;
            }
            else
            {
                if (this.SizeFlag == CALCSIZE.NORMAL)
                {
                    BaseWindow.Top -= NORMALHEIGHT;
                }
                else
                {
                    BaseWindow.Top -= SMALLHEIGHT;
                }
            }
        }

        // "↓"キーが押されたとき。ウインドウを下へ移動する（Smallのコントロールも兼ねる）
        private void OnClickDown(bool ctrlkey)
        {
            // Mirror of OnClickUp: Top 500 becomes 648 in normal size, 520 in small, or 501 with
            // Ctrl.
            if (ctrlkey)
            {
                BaseWindow.Top += 1;
            }
            else
            {
                if (this.SizeFlag == CALCSIZE.NORMAL)
                {
                    BaseWindow.Top += NORMALHEIGHT;
                }
                else
                {
                    BaseWindow.Top += SMALLHEIGHT;
                }
            }
        }

        // "←"キーが押されたとき。ウインドウを左へ移動する
        private void OnClickLeft(bool ctrlkey)
        {
            // Ignored while the log list is enabled, so arrow keys passed on from OnLogListKeyDown
            // do not move the window. Otherwise the step is 175 units, or 1 with Ctrl.
            if (!LogList.IsEnabled)
            {
                if (ctrlkey)
                {
                    BaseWindow.Left -= 1;
                }
                else
                {
                    BaseWindow.Left -= WIDTH;
                }
            }
        }

        // "→"キーが押されたとき。ウインドウを右へ移動する
        private void OnClickRight(bool ctrlkey)
        {
            // Mirror of OnClickLeft: 175 units right, or 1 with Ctrl.
            if (!LogList.IsEnabled)
            {
                if (ctrlkey)
                {
                    BaseWindow.Left += 1;
                }
                else
                {
                    BaseWindow.Left += WIDTH;
                }
            }
        }

        
        // ウインドウが、アクティブになったかどうかで表示を変更する
        private void ActiveCheck(object sender, EventArgs e)
        {
            // Activation changes and focus changes share DisplayRowColorChange, so both redraw
            // from the same focus test.
            DisplayRowColorChange();
        }

        // キーボードフォーカスが変わったときに表示を変更する
        private void FocusCheck(object sender, System.Windows.Input.KeyboardFocusChangedEventArgs e)
        {           
            DisplayRowColorChange();
        }
       
        // Activeになったときも、Focusが変更されたときも、表示を変更するのでメソッド化
        private void DisplayRowColorChange()
        {
            // The display row looks enabled only while InputDummy has keyboard focus, where
            // calculator keys arrive; focus in the open log list or in another window gives the
            // disabled look.
            if (InputDummy.IsKeyboardFocused)
            {
                DisplayRowWindow.Fill = (Brush)this.Resources["PlateEnableBrush"];
                CalWindow.Style = (Style)this.Resources["NormalCalWindow"];

                ((Path)Small_button.Content).Fill = (Brush)this.Resources["GeometryEnableBrush"];
                ((Path)Minmize_button.Content).Fill = (Brush)this.Resources["GeometryEnableBrush"];
                ((Path)Minmize_button.Content).Stroke = (Brush)this.Resources["GeometryEnableBrush"];
                ((Path)PushPin_button.Content).Fill = (Brush)this.Resources["GeometryEnableBrush"];

                Small_button.Style = (Style)this.Resources["NormalButton"];
                Small_button_Path.Stroke = (Brush)this.Resources["ColorBorderBrush"];
                Minmize_button.Style = (Style)this.Resources["NormalButton"];
                PushPin_button.Style = (Style)this.Resources["NormalButton"];
                PushiPin_button_Path.Stroke = (Brush)this.Resources["ColorBorderBrush"];

                DisplayRowWindow.Stroke = (Brush)this.Resources["ColorBorderBrush"];
            }
            else
            {
                DisplayRowWindow.Fill = (Brush)this.Resources["PlateDisableBrush"];
                CalWindow.Style = (Style)this.Resources["DisableCalWindow"];

                ((Path)Small_button.Content).Fill = (Brush)this.Resources["GeometryDisableBrush"];
                ((Path)Minmize_button.Content).Fill = (Brush)this.Resources["GeometryDisableBrush"];
                ((Path)Minmize_button.Content).Stroke = Brushes.DarkGray;
                ((Path)PushPin_button.Content).Fill = (Brush)this.Resources["GeometryDisableBrush"];

                Small_button.Style = (Style)this.Resources["DisableButton"];
                Small_button_Path.Stroke = Brushes.Gray;
                Minmize_button.Style = (Style)this.Resources["DisableButton"];
                PushPin_button.Style = (Style)this.Resources["DisableButton"];
                PushiPin_button_Path.Stroke = Brushes.Gray;

                DisplayRowWindow.Stroke = Brushes.Black;
            }
        }

        // LogListで選択されたログの値を取り込む処理
        private void LogListDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e) 
        {
            // Also called with null arguments from Return in OnLogListKeyDown; only the current
            // selection is read.
            LogRec Logitem = null;
            Logitem = (LogRec)this.LogList.SelectedItem;
            
            // ログが選択されていないとき
            if (Logitem == null) return;
            
            // 選択されたログの値を取り出す
            decimal value = Logitem.ResultSave;
            
            // In the calculation view, the picked value becomes a placed operand (INPUT2) shown
            // through DisplayOperand2. In the memory view it becomes the memory and is logged
            // again as the newest entry. The closing OnClickScrollOn call then closes browsing,
            // because the list is enabled whenever it receives a double-click or key.
            if (LogFlag == LOGKIND.CALC)
            {
                // 計算Logのとき
                this.Operand = value;
                DisplayOperand2();

                // 取り込んだ値を入力値として扱う
                this.SetKeyMode(KEYMODE.INPUT2);
            }
            else
            {
                // メモリLogのとき
                this.Memory = value;

                // メモリのログに追加する
                LogDataMemory.AddResult(this.Memory, this.CommaEdit);
            }
            // どちらの場合も値復元後はスクロールオン/オフを切り替える
            OnClickScrollOn(null, null);
        
        }
        // LogList上でキーを押したときの処理
        private void OnLogListKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Keys pressed while the log list has focus. Return takes the selected entry, Page Up
            // and Page Down page the saved ScrollViewer, and other keys go to CommonFuncKey, so
            // Escape, Delete, Insert and Scroll Lock still work while CalcFuncKey's letter keys do
            // not.
            switch(e.Key)
            {
                    // Logを選んだとき
                case Key.Return:LogListDoubleClick(null,null);break;

                    // ページ単位でスクロールする
                case Key.Prior: LogListScrollViewer.PageUp(); break;
                case Key.Next: LogListScrollViewer.PageDown(); break;

                default:
                    CommonFuncKey(e);
                    break;
            }
        }

        // ウインドウを閉じるコマンドの処理
        private void CloseCommandExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            Close_button_Click(null, null); // ここからのデリゲートパラメータはありえないのでnullだらけ
        }

        // ウインドウを閉じるコマンドが使えるかどうか
        private void CloseCommandCanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            // Returns true, like every CanExecute handler in this class, so the commands stay
            // enabled and any blocking is done inside the click handlers.
            e.CanExecute = true;
        }

        // ctrl+sでログスクロールオン/オフするコマンドの処理
        private void LogScrollCommandExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            OnClickScrollOn(null, null); // ここからのデリゲートパラメータはありえないのでnullだらけ
        }

        // ctrl+sでログスクロールオン/オフするコマンドが使えるかどうか
        private void LogScrollCommandCanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        // ctrl+iでスモールモードオン/オフするコマンドの処理  
        private void SmallCommandExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            OnClickSmall(null, null); // ここからのデリゲート
        }

        // ctrl+iでスモールモードオン/オフするコマンドが使えるかどうか
        private void SmallCommandCanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        // ctrl+oで最小化するコマンドの処理  
        private void MinimizeCommandExecuted(object sender,System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            OnClickMinimize(null, null);
        }

        // ctrl+oで最小化するコマンドが使えるかどうか
        private void MinimizeCommandCanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        // ctrl+pでとめておくコマンドの処理 
        private void PushPinCommandExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            OnClickPushPin(null, null);
        }

        // ctrl+pでとめておくコマンドが使えるかどうか
        private void PushPinCommandCanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        // ctrl+cでコピーするコマンドの処理   
        private void CopyCommandExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            // Copy and paste still do nothing while the log list is enabled, because their click
            // handlers check it.
            OnClickCopy(null, null);
        }

        // ctrl+cでコピーするコマンドが使えるかどうか
        private void CopyCommandCanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        // ctrl+vでペーストするコマンドの処理   
        private void PasteCommandExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            OnClickPaste(null, null);
        }

        // ctrl+vでペーストするコマンドが使えるかどうか
        private void PasteCommandCanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        // ctrl+dでログ表示切り替えするコマンドの処理
        private void LogChangeCommandExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            // Follows the OnClickLogChange rule, so it does nothing when the calculation log is
            // empty and the list is enabled.
            OnClickLogChange(null, null); // ここからのデリゲートパラメータはありえないのでnullだらけ
        }

        // ctrl+dでログ表示切り替えするコマンドが使えるかどうか
        private void LogChangeCommandCanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        // F1でヘルプファイルを表示するコマンドの処理
        private void HelpCommandExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e) {
            // A new Window2 is created for each request, and a false return from showhelp is
            // reported in the calculator display.
            Window2 NewWindow2 = new Window2();

            if (!NewWindow2.showhelp()) {
                CalWindow.Text = "HelpFileNotFound";
            }
        }
        
        // F1でヘルプファイルを表示するコマンドが使えるかどうか
        private void HelpCommandCanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e) {
            e.CanExecute = true;
        }
    }
}
