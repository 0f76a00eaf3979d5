using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Playables;
using UnityEngine.Animations;
using SyveMex;
using Kirurobo;
using UniVRM10;
using UniVRM10.VRM10Viewer;
using TMPro;
using RootMotion.FinalIK;
using MagicaCloth2;
using Windows;


using Random = System.Random;

[DefaultExecutionOrder(-100)]
public partial class MainManager : MonoBehaviour
{
    /// <summary>
    /// VRM本体が入っているゲームオブジェクト
    /// </summary>
    public GameObject vrmRoot;

    /// <summary>
    /// VRMのアニメーター
    /// </summary>
    public Animator vrmAnimator;

    /// <summary>
    /// 読み込みアセットバンドル
    /// </summary>
    AssetBundle currentLoadAssetBundle;

    /// <summary>
    /// 読み込んでるアセットバンドルのタイプ
    /// </summary>
    AssetBundleType assetBundleType;

    /// <summary>
    /// キャラデータ
    /// </summary>
    public CharaData charaData;

    /// <summary>
    /// 画面の下スクロールの速度
    /// </summary>
    [SerializeField] float scrollSpeed;
    /// <summary>
    /// ウィンドウ横方向座標
    /// </summary>
    int posX;
    /// <summary>
    /// ウィンドウ縦方向座標
    /// </summary>
    int posY;
    /// <summary>
    /// ウィンドウ初期横座標
    /// </summary>
    int startPosX;
    /// <summary>
    /// ウィンドウ初期縦座標
    /// </summary>
    int startPosY;
    /// <summary>
    /// 原点から横向きのピクセル数
    /// </summary>
    int widthToOrigin;
    /// <summary>
    /// 原点から縦向きのピクセル数
    /// </summary>
    int heightToOrigin;

    /// <summary>
    /// トゥイーンを格納する変数
    /// </summary>
    Tween moveTween;

    /// <summary>
    /// 画面の幅に対してウィンドウを移動させる割合
    /// </summary>
    float targetPosRate;

    /// <summary>
    /// transform.position　の種類
    /// </summary>
    [SerializeField] Ease moveEase;

    /// <summary>
    /// transform.positionの処理にかかる時間
    /// </summary>
    [SerializeField] float duration;

    /// <summary>
    /// 移動フラグ
    /// </summary>
    bool moveFlag;

    /// <summary>
    /// ウィンドウを邪魔にならない位置に移動してるかどうか
    /// </summary>
    bool isHiding;

    /// <summary>
    /// カメラの向きから何メートル離すか
    /// </summary>
    [SerializeField] Vector3 cameraOffset;

    /// <summary>
    /// 目の向きのfocusオブジェクトを移動させる量
    /// </summary>
    [SerializeField] Vector3 lookDirection;
    /// <summary>
    /// 3Dモデルの回転スピード
    /// </summary>
    [SerializeField] float rotationSpeed;
    /// <summary>
    /// 回転する範囲
    /// </summary>
    [SerializeField] float rotationRange;

    /// <summary>
    /// デバッグテキスト
    /// </summary>
    [SerializeField] TMP_Text debugText;
    /// <summary>
    /// ウィンドウの情報テキスト
    /// </summary>
    string windowStr;
    /// <summary>
    /// ウィンドウのリストID格納
    /// </summary>
    List<int> prevIdList;

    /// <summary>
    /// ダブルクリック間隔
    /// </summary>
    [SerializeField] float doubleClickInterval;
    /// <summary>
    /// ダブルクリック間隔タイマー
    /// </summary>
    float doubleClickIntervalTimer;

    /// <summary>
    /// 終了ボタン
    /// </summary>
    [SerializeField] Button quitButton;

    /// <summary>
    /// 格納ボタン
    /// </summary>
    [SerializeField] Button hideButton;

    /// <summary>
    /// 3Dモデルを構成する3D画面たち
    /// </summary>
    [SerializeField] Transform windowsParent;

    /// <summary>
    /// リサイズ拡大縮小のロックトグルボタン
    /// </summary>
    [SerializeField] Toggle windowLockToggle;
    /// <summary>
    /// リサイズ拡大縮小のロック状態
    /// </summary>
    bool isWindowLock;

    /// <summary>
    /// あたり判定用のオブジェクト格納フィールド
    /// </summary>
    List<Transform> vrmTransformList;

    /// <summary>
    /// メニュー画像の全体を包み込むCanvasのRectTransform
    /// </summary>
    [SerializeField] RectTransform menuCanvasRectTransform;

    /// <summary>
    /// メニューを閉じるボタン
    /// </summary>
    [SerializeField] Button hideIconButton;

    /// <summary>
    /// アイコンのフェード制御
    /// </summary>
    [SerializeField] CanvasGroup iconCanvasGroup;

    /// <summary>
    /// アイコン出現を有効にするオブジェクト
    /// </summary>
    [SerializeField] Transform iconTarget;

    /// <summary>
    /// マウスオーバー y5300
    /// </summary>
    [SerializeField] LayerMask mouseOverMask;

    /// <summary>
    /// アイコンがフアガるとき時間
    /// </summary>
    float iconFloatDuration;

    /// <summary>
    /// アイコンマウスオーバー時アルファ値
    /// </summary>
    float iconAlpha;

    /// <summary>
    /// モデル画像あたり判定用の原点を格納するVector3型
    /// </summary>
    Vector3 boundsMin;

    /// <summary>
    /// モデル画像あたり判定用の終点を格納するVector3型
    /// </summary>
    Vector3 boundsMax;

    /// <summary>
    /// モデルを写すウィンドウのポジションX
    /// </summary>
    int wx;

    /// <summary>
    /// モデルを写すウィンドウのポジションY
    /// </summary>
    int wy;

    /// <summary>
    /// モデルを写すウィンドウのクライアントポジションX
    /// </summary>
    int wcx;

    /// <summary>
    /// モデルを写すウィンドウのクライアントポジションY
    /// </summary>
    int wcy;

    /// <summary>
    /// モデルが視線を左下にずらして見つめる時のウィンドウの位置補正値X
    /// </summary>
    int windowShiftX;

    /// <summary>
    /// モデルの顔をアップにするためのボタン
    /// </summary>
    [SerializeField] Button ilTanButton;

    /// <summary>
    /// モデルの顔をアップにするためのボタン
    /// </summary>
    [SerializeField] Button mikuButton;

    /// <summary>
    /// モデルの顔を自動追尾して向かせるIKコンポーネント
    /// </summary>
    LookAtIK lookAtIK;

    /// <summary>
    /// モデルの顔を自動追尾して向かせるIKコンポーネントを制御するコンポーネント
    /// </summary>
    LookAtController lookAtController;

    /// <summary>
    /// ターゲットにモデルの顔を向かせるターゲットのオブジェクトのTransform
    /// </summary>
    [SerializeField] Transform lookAtCubeTransform;

    /// <summary>
    /// 顔を自動追尾するIKを有効にするボタン
    /// </summary>
    [SerializeField] Toggle lookAtToggle;

    /// <summary>
    /// リサイズロックボタンのアイコン
    /// </summary>
    [SerializeField] Button windowLockIconButton;

    /// <summary>
    /// リサイズロックボタンのアイコン信号
    /// </summary>
    [SerializeField] Sprite windowLockIconTrue;

    /// <summary>
    /// リサイズロックボタンのアイコン非信号
    /// </summary>
    [SerializeField] Sprite windowLockIconFalse;

    /// <summary>
    /// リサイズロックボタンのアイコンのイメージ
    /// </summary>
    [SerializeField] Image windowLockIconImage;

    /// <summary>
    /// アニメーションの種類を返すインデックス
    /// </summary>
    int animIndex;

    /// <summary>
    /// アニメーション切り替え用のドロップダウンボタン
    /// </summary>
    [SerializeField] TMP_Dropdown animDropdown;
    /// <summary>
    /// デスクトップ検出Mask
    /// </summary>
    [SerializeField] LayerMask layerMaskDesktop;
    /// <summary>
    /// アニメーションパラメータ
    /// </summary>
    [SerializeField] AnimParams animParams;
    /// <summary>
    /// アイドルモーションのアニメーションパラメータ
    /// </summary>
    [SerializeField] AnimParams standByAnimParams;
    /// <summary>
    /// 座りモーションのアニメーションパラメータ
    /// </summary>
    [SerializeField] AnimParams sittingParams;
    /// <summary>
    /// モデルの高さを格納するフィールド 1m単位で＊
    /// </summary>
    float vrmHeight;
    /// <summary>
    /// ウィンドウのサイズ
    /// </summary>
    int windowSizeHeight;

    /// <summary>
    /// ウィンドウ検出用のMask
    /// </summary>
    [SerializeField] LayerMask layerMaskWindow;

    /// <summary>
    /// ウィンドウ検出用のレイの可視化オブジェクト
    /// </summary>
    [SerializeField] Transform lineMarker;

    /// <summary>
    /// 前回映り込んでいるウィンドウの透明度を下げる挙動を保存しておくフィールド
    /// </summary>
    SyveMex.Window preOpponentWindow;

    /// <summary>
    /// ウィンドウの移動に追従して移動してくれるやつ
    /// </summary>
    [SerializeField] bool isWindowFollow;

    /// <summary>
    /// 座ってるかどうか
    /// </summary>
    bool isSitting;

    /// <summary>
    /// ウィンドウの出現率
    /// </summary>

    float animFrequency;
    /// <summary>
    /// アイドル状態の時間
    /// </summary>
    float idleAnimTime;
    /// <summary>
    /// アイドル状態かどうか
    /// </summary>
    bool isIdle;

    /// <summary>
    /// FPS測定機
    /// </summary>
    [SerializeField] FPSCounter fpsCounter;

    /// <summary>
    /// 格納フェーズを表現する列挙型
    /// </summary>
    HideState hideState;

    /// <summary>
    /// 移動フェーズの切り替わり瞬間の頂点座標
    /// </summary>
    Vector2 preWindowPos;

    /// <summary>
    /// 動いているCoDisableScreen
    /// </summary>
    Coroutine disableScreenCoroutine;

    /// <summary>
    /// マウスカーソルがゲームオブジェクトの上にあるかどうかのフラッグ
    /// </summary>
    bool isMouseOver;

    /// <summary>
    /// アプリケーションがアクティブ化どうかのフラッグ
    /// </summary>
    bool isApplicationAwaking;

    /// <summary>
    /// ウィンドウリスト
    /// </summary>
    public WindowList windowList;

    [SerializeField] TextMeshProUGUI windowListText;

    /// <summary>
    /// モデルの動きで服を動かすコンポーネント
    /// </summary>
    [SerializeField] MagicaWindZone magicaWindZone;
    [SerializeField] float magicaWindPower;

    /// <summary>
    /// 地面のマジカクロスオブジェクトを格納する親オブジェクト
    /// </summary>
    [SerializeField] GameObject groundMagicaColliderParent;

    /// <summary>
    ///ウィンドウのスケール制御スライダー
    /// </summary>
    [SerializeField] Slider windowSizeSlider;

    /// <summary>
    /// ウィンドウのサイズ格納用変数
    /// </summary>
    float windowSliderValue;

    /// <summary>
    /// ウィンドウのサイズ
    /// </summary>
    [SerializeField] TextMeshProUGUI windowSizeTextMesh;

    /// <summary>
    /// キャラクターの頭の当たり判定のプレハブ
    /// </summary>
    [SerializeField] GameObject headColliderPrefab;

    /// <summary>
    /// 頭のコライダーに当たった時にtrue
    /// </summary>
    bool isRayHeadHit;

    /// <summary>
    /// キャラクターを撫でたときに出るハートエフェクト
    /// </summary>
    [SerializeField] ParticleSystem heartEff;

    /// <summary>
    /// ウィンドウのサイズを変えるときtrue
    /// </summary>
    bool isResizeWindowFrame;

    /// <summary>
    /// モデルの正面にカーソルを向かせるための判定用
    /// </summary>
    public GameObject frontCube;
    ArmIK armRightIK;
    ArmIK armLeftIK;

    /// <summary>
    /// ArmIKのターゲットを格納するオブジェクト
    /// </summary>
    [SerializeField] GameObject ikTargetParent;

    /// <summary>
    /// 右手が当たったときのサインをする場所
    /// </summary>
    [SerializeField] GameObject ikTargetRight;

    /// <summary>
    /// 左手が当たったときのサインをする場所
    /// </summary>
    [SerializeField] GameObject ikTargetLeft;

    /// <summary>
    /// 正面方向に向かってレイを飛ばしてモデルに当たったかどうか
    /// </summary>
    bool isRightHandHit;

    /// <summary>
    /// 正面方向に向かってレイを飛ばしてモデルに当たったかどうか
    /// </summary>
    bool isLeftHandHit;

    /// <summary>
    /// モデルの右手に空中ツンツンする処理で使うコライダー
    /// </summary>
    [SerializeField] GameObject handRightCollider;

    /// <summary>
    /// モデルの左手に空中ツンツンする処理で使うコライダー
    /// </summary>
    [SerializeField] GameObject handLeftCollider;

    /// <summary>
    /// アラームの管理
    /// </summary>
    [NonSerialized] public AlarmManager alarmManager;

    /// <summary>
    /// 横画面に格納されているかどうか
    /// </summary>
    bool isSideHiding;

    /// <summary>
    /// シドウ状態の判定に使用するレイヤーマスク
    /// </summary>
    [SerializeField] LayerMask layerMaskSide;
    /// <summary>
    /// 格納時に映り込んでいるウィンドウ
    /// </summary>
    private SyveMex.Window hideWindow;

    /// <summary>
    /// ウィンドウが透明かどうか
    /// </summary>
    bool isTransparent;

    /// <summary>
    /// ❗デバッグ用のクリック判定を描画する
    /// </summary>
    public string debugStr;
    /// <summary>
    /// たまねぎ切断ステートのステート
    /// </summary>
    TumamareState tumamareState;
    public enum HideState
    {
        NonHidding,
        JumpOut,
        Hided,
        JumpIn,
    }

    public enum TumamareState
    {
        /// <summary>
        /// たまねぎ切断無限機能が切れている
        /// </summary>
        NoTumamare,
        /// <summary>
        /// たまねぎキッ断無限機能をオン
        /// </summary>
        Tumamare,
        /// <summary>
        /// ウィンドウの上を歩く
        /// </summary>
        FollowWindowTop,
        /// <summary>
        /// 壁を歩く左
        /// </summary>
        FollowDesktopLeft,
        /// <summary>
        /// 壁を歩く右
        /// </summary>
        FollowDesktopRight,

    }

    /// <summary>
    /// たまねぎの横移動機能が働いているかどうか
    /// </summary>
    bool isSideHit;

    /// <summary>
    /// ウィンドウのサイズを変更してるかどうか最小サイズ
    /// </summary>
    int minWindowSize;

    /// <summary>
    /// ウィンドウのサイズを変更してるかどうか最大サイズ
    /// </summary>
    int maxWindowSize;

    /// <summary>
    /// たまねぎ切断の横移動のアニメーション格納変数
    /// </summary>
    string tumamareAnimName;



    KStateMachine<MainManager> stateMachine;
    public AppearanceState appearanceState;
    public StandState standState;
    public DragedState dragedState;
    public PickedState pickedState;
    public SitState sitState;
    public JumpWindowState jumpWindowState;
    public SideHideState sideHideState;
    public AlarmState    alarmState;
    public ExitState exitState;
    public StrokedState strokedState;
    public Sequence seq;
    public Sequence expressionSeq;
    public Tweener expressionTweener;
    public POINT clickPoint;
    public PlaceType placeType;
    public SyveMex.Window opponentWindow;
    public SyveMex.Window toJumpWindow;
    public float opponentAnchorX;
    public float opponentAnchorY;
    public float toJumpAnchorX;
    public SyveMex.Window currentDesktopWindow;
    public SyveMex.Window mouseDesktopWindow;
    public Collider hideSideCollider;
    public LayerMask windowEdgeLayerMask;
    public LayerMask desktopEdgeLayerMask;
    public LayerMask charaHeadLayerMask;
    public GameObject bottomWindowCube;
    public bool isArmIk;
    public bool isLookAtIK;

    //ウィンドウをドラッグする処理のインスタンス
    public UniWindowController uniWindowController;

    //VRMのアニメーター
    public Vrm10Instance vrmInstance;
    public VRM10Blinker vrmBlinker;
    public VRM10AutoExpression vrmAutoExpression;
    public VRM10AIUEO vrmAIUEO;

    public float armIkTime;

    public int nadenadeCount;

    /// <summary>
    /// 起動時にキャラクターを出現させるフラッグ
    /// </summary>
    public bool isStartUp;

    /// <summary>
    /// ドラッグでウィンドウを移動させる時に使う透明なウィンドウ
    /// </summary>
    public GameObject dragMoveCanvas;

    /// <summary>
    /// 調べられたウィンドウの大きさのレイアウトグループ
    /// </summary>
    public Transform charaAABBTransform;

    [SerializeField] SliderPointerUpTrigger uiScaleSliderTrigger;

    /// <summary>
    /// HPのサイズを制御するスライダーのトリガー
    /// </summary>
    [SerializeField] SliderPointerUpTrigger sizeSettingTrigger;

    /// <summary>
    /// HPのサイズを制御するスライダー
    /// </summary>
    [SerializeField] Slider uiScaleSlider;

    [SerializeField] RectTransform menuParent;

    /* ・・・・・・・ 起動時の初期化 ・・・・・・・・・・・ */
    public MenuManager menuManager;
    void Start()
    {
        //フレームレートの設定
        Application.targetFrameRate = 60;

        posX = (int)transform.position.x;
        posY = (int)transform.position.y;
        windowList = GetComponent<WindowList>();

        uniWindowController = UniWindowController.current;

        DisableScreenFrameTime(3);

        tumamareState = TumamareState.Tumamare;

        //ウィンドウスケールの範囲を設定する
        minWindowSize = 400;
        maxWindowSize = 920;

        //ウィンドウの透明化
        SetWindowTransparent(true);
        //カメラの属性をSolidColorに設定して２D化。
        GetComponent<Camera>().clearFlags = CameraClearFlags.SolidColor;

        WorldData.nowViewModelCount = 1;
        isIdle = true;
        idleAnimTime = 3; //アイドル速度

        CheckVRMAnimator();

        //🔥モデルのスケール調整🔥
        vrmRoot.transform.localScale = new Vector3(1410, 1159, 1380);

        layerMaskWindow = WorldData.layerMaskWindow;
        layerMaskDesktop = WorldData.layerMaskDesktop;

        //ドラッグ用のキャンバス
        dragMoveCanvas.SetActive(false);

        //あたり判定をするオブジェクトを格納する配列
        vrmTransformList = new List<Transform>();

        //当たり判定の大きさを決める処理
        UpdateBounds();

        menuManager.SetUpFolderPath();

        //sysフォルダ内のモデル検知
        InstantiateModel(AssetBundleType.Sys);

        //魔除け（無限切断機能）の設定
        menuManager.SetUpNoCutSetting();

        //String.Formatで0を除外する=====================
        var cultureInfo = new System.Globalization.CultureInfo("en-US");
        cultureInfo.NumberFormat.PercentPositivePattern = 2;//文字列の後に%マーク
        cultureInfo.NumberFormat.PercentNegativePattern = 2;
        cultureInfo.NumberFormat.NumberNegativePattern = 1;//マイナス記号の前に-
        System.Threading.Thread.CurrentThread.CurrentCulture = cultureInfo;

        //ウィンドウのリサイズ割合設定
        SetWindowSize();

        fpsCounter = GetComponentInChildren<FPSCounter>();

        //LookAtIKのセットアップ
        lookAtController = vrmRoot.transform.GetChild(0).GetComponentInChildren<LookAtController>();

        lookAtIK = vrmRoot.transform.GetChild(0).GetComponentInChildren<LookAtIK>();

        //記録しているウィンドウの一覧
        prevIdList = new List<int>();

        //ウィンドウズを格納している配列
        vrmTransformList.Add(vrmRoot.transform.GetChild(0).GetChild(0).GetChild(1));
        vrmTransformList.Add(vrmRoot.transform.GetChild(0).GetChild(0).GetChild(2));
        vrmTransformList.Add(vrmRoot.transform.GetChild(0).GetChild(0).GetChild(3));
        vrmTransformList.Add(vrmRoot.transform.GetChild(0).GetChild(0).GetChild(4));
        vrmTransformList.Add(vrmRoot.transform.GetChild(0).GetChild(0).GetChild(5));
        vrmTransformList.Add(vrmRoot.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetChild(2));
        vrmTransformList.Add(vrmRoot.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetChild(4));
        vrmTransformList.Add(vrmRoot.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetChild(12));
        vrmTransformList.Add(vrmRoot.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetChild(13));
        vrmTransformList.Add(vrmRoot.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetChild(9));
        vrmTransformList.Add(vrmRoot.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetChild(10));
        vrmTransformList.Add(vrmRoot.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetChild(19));
        vrmTransformList.Add(vrmRoot.transform.GetChild(0).GetChild(0).GetChild(6));

        //マウスオーバー判定を初期化
        isMouseOver = false;

        //ステートマシンのインスタンス生成
        stateMachine = new KStateMachine<MainManager>(this);
        appearanceState = new AppearanceState();
        standState = new StandState();
        dragedState = new DragedState();
        pickedState = new PickedState();
        sitState = new SitState();
        jumpWindowState = new JumpWindowState();
        sideHideState = new SideHideState();
        alarmState = new AlarmState();
        exitState = new ExitState();
        strokedState = new StrokedState();


        //ステートマシン開始
        stateMachine.Add(MascotState.Appearance, appearanceState);

        //初めてのステート遷移呼び出し
        stateMachine.ChangeState(MascotState.Appearance);

        //スライダーに設定する関数処理を追加
        windowSizeSlider.onValueChanged.AddListener(value =>
        {
            if (assetBundleType == AssetBundleType.Custom)
            {
                ResizeWindow(new Vector2(value, value));
            }

            if (assetBundleType == AssetBundleType.Sys)
            {
                ResizeWindow(new Vector2(value, value));
                menuManager.saveData.sizeValue = windowSizeSlider.value;
            }
            windowSliderValue = value;
            windowSizeTextMesh.text = ((int)windowSliderValue).ToString();
        });

        //WindowListに選択されたDesktopWindowを渡す
        posY = (int)uniWindowController.PointerPosition.y;
        windowList.SetDesktopWindow(posX, posY);
        menuManager.GetFolderPath();

        //英語化対応 言語指定
#if UNITY_EDITOR
        LocalSettingUtility.CopyLanguageDocs();
#endif
        bool failLoadLanguage = true;
        foreach (SystemLanguage language in LocalSettingUtility.docLanguageOptions)
        {
            if (Application.systemLanguage == language)
            {
                failLoadLanguage = false;
                LocalSettingUtility.LoadLanguageDocs(language);
                break;
            }
        }
        if (failLoadLanguage) LocalSettingUtility.LoadLanguageDocs(SystemLanguage.Japanese);

        //アラーム管理
        alarmManager = GameObject.Find("/MainCharacter/Alarm/AlarmManager").GetComponent<AlarmManager>();

        uiScaleSliderTrigger.pointerUpAction = _ =>
        {
            if (appearanceState != null) menuManager.saveData.hpScale = uiScaleSlider.value;
            //ウィンドウ情報を保存する ユーザーが変えた時だけ
            //タスク用のウィンドウサイズ
            SyveMex.WindowList.DesktopWindow desktopWindow = windowList.desktopWindow;
            float inverseScale = 1.0f / desktopWindow.scaleFactor;
            menuManager.saveData.desktopWidth = (int)(desktopWindow.rawWidth * inverseScale);
            menuManager.saveData.desktopHeight = (int)(desktopWindow.rawHeight * inverseScale);
            uiScaleSlider.value = menuManager.saveData.hpScale;
            SaveSystem.Save(menuManager.saveData, menuManager.saveOptionPath);
        };

        sizeSettingTrigger.pointerUpAction = _ => { menuManager.saveData.sizeValue = windowSizeSlider.value; };

        //ウィンドウが生成される前にスプラッシュ画面から起き上がる
        SkipTrasition();

        menuManager.HideMenu();

#if UNITY_EDITOR
        //ドラッグを可能にする
        CaptionController captionController = GetComponent<CaptionController>();
        RectTransform rect = captionController.flexibleSpace as RectTransform;
        rect.sizeDelta = new Vector2(2560, 200);
#endif
        hideState = HideState.NonHidding;

        //ファイルパスが空っぽだったらsysフォルダのモデルをロード
        UpdateCurrentDesktop();

        //デフォルトマテリアルの付与をしている。
        VRMShaders.UniversalRendererSetter.AssignUniversalRenderPipelineShader(vrmRoot);

        debugStr = "";
    }


    /* ^^^^^^^^^^^^^^^^ ここまでは起動時の初期化処理 ^^^^^^^^^^^^^^^ */


    /* ================ ここからはアプリケーション更新中 ================ */
    void Update()
    {
        if (stateMachine.currentState == dragedState)
        {
            Vector2 pos = uniWindowController.PointerPosition - new Vector2(wcx, wcy);

            posX = (int)pos.x;
            posY = (int)pos.y;

            //四角を右に書くならマイナス移動の値にする
            Vector2 boundsCenter = menuCanvasRectTransform.rect.center;
            Vector2 boundPos = menuCanvasRectTransform.anchoredPosition;
            Vector2 finalPos = boundsCenter + boundPos;

            float differece = Mathf.Clamp(menuCanvasRectTransform.rect.xMax, 500, Mathf.Infinity);
            hideButton.GetComponent<RectTransform>().localPosition = new Vector3(Mathf.Clamp((pos.x - windowSizeHeight * 0.628f) * 3.4f - differece, -differece, 600), -70f, transform.position.z);

            bool isOverMenu = ((uniWindowController.PointerPosition.x > finalPos.x) &&
                    (uniWindowController.PointerPosition.x < finalPos.x + menuCanvasRectTransform.rect.width)) && ((uniWindowController.PointerPosition.y < finalPos.y) &&
                    (uniWindowController.PointerPosition.y > finalPos.y - menuCanvasRectTransform.rect.height));

            if (isOverMenu)
            {
                SetFacial(false);
            }

            UpdateDragWindow(false);
        }

        if (PythonSettingUtility.isUpdate)
        {
            PythonSettingUtility.isUpdate = false;
            if ((assetBundleType == AssetBundleType.Sys && PythonSettingUtility.isReturnToDefaultModel) || menuManager.fileComparer.CheckExtension(menuManager.ModPath, new string[] { ".vrm", ".png" }).Count() == 0)
            {
                menuManager.defaultButton.onClick.Invoke();
            }
            else
            {
                menuManager.modListUpdateButton.onClick.Invoke();
            }
        }

        //StateMachine更新
        stateMachine.Update();

        UpdateMouseOver();

        if (isMouseOver && Input.GetKeyDown(KeyCode.F1))
        {
            menuManager.ForMenu();
        }
    }


    /* >>>>>>>>>>>>>>>>>>>>>>>>>>>> Update中に回す処理 >>>>>>>>>>>>>>>>>>>>>>>>>>>> */

    public void PlayAnim(string animName, float time, Action completeAction = null)
    {
        if (currentLoadAssetBundle != null && assetBundleType == AssetBundleType.Custom)
        {
            AnimationClip aniClip = currentLoadAssetBundle.LoadAsset<AnimationClip>(animName);


            vrmAnimator.Play("VRMMotionClip", 0, 0);

            var playableGraph = vrmAnimator.playableGraph;
            var playable = playableGraph.GetOutput(0).GetSourcePlayable().GetInput(0);

            var animationClipPlayable = AnimationClipPlayable.Create(playableGraph, aniClip);

            animationClipPlayable.SetDuration(10000);
            playable.SetInputWeight(0, 0.0f);
            playable.ConnectInput(1, animationClipPlayable, 0);
            playable.ConnectInput(0, animationClipPlayable, 0);

            playable.SetInputWeight(0, 1.0f);
            playable.SetInputWeight(1, 0.0f);

            playableGraph.Play();
        }


        if (currentLoadAssetBundle != null && assetBundleType == AssetBundleType.Sys)
        {
            AnimationClip aniClip = currentLoadAssetBundle.LoadAsset<AnimationClip>(animName);


            var playableGraph = vrmAnimator.playableGraph;
            var playable = playableGraph.GetOutput(0).GetSourcePlayable().GetInput(0);

            var oldPlayable = playable.GetInput(0);
            playable.DisconnectInput(0);

            if (playable.IsValid())
            {
                if (time == 0)
                {
                    playable.ConnectInput(0, AnimationClipPlayable.Create(playableGraph, aniClip), 0);
                }
                else
                {
                    System.Threading.Thread.Sleep(1);
                    playable.ConnectInput(1, oldPlayable, 0, 1);
                    playable.SetInputWeight(0, 0);
                    seq = DOTween.Sequence();

                    //徐々に
                    seq.Join(DOTween.To(
                        () => playable.GetInputWeight(1),
                        (w) => playable.SetInputWeight(1, w), 0f, time).SetEase(Ease.OutSine));
                    //徐々に
                    seq.Join(DOTween.To(
                        () => playable.GetInputWeight(0),
                        (w) => playable.SetInputWeight(0, w), 1.0f, time).SetEase(Ease.OutSine));

                    seq.AppendCallback(() =>
                    {
                        playable.DisconnectInput(1);

                        playable.SetInputWeight(1, 0);

                        var animationClipPlayable = AnimationClipPlayable.Create(playableGraph, aniClip);

                        animationClipPlayable.SetDuration(10000);

                        playable.ConnectInput(0, animationClipPlayable, 0);

                        playableGraph.Evaluate(0);
                    });
                }
            }
            playableGraph.Play();
        }
    }

    /// <summary>
    /// 画面の装飾を先に完了させる
    /// </summary>
    public void SkipTrasition()
    {
        if (stateMachine.currentState == standState)
        {
            seq.Complete();
            seq.Kill();
        }
    }

    public void SetExpression(ExpressionPreset expressionPreset, float value)
    {
        if (expressionTweener != null && expressionTweener.IsPlaying())
        {
            expressionTweener.Kill();
        }

        seq.Kill();
        vrmInstance.Runtime.Expression.SetWeight(ExpressionKey.CreateFromPreset(expressionPreset), value);

        expressionSeq = DOTween.Sequence();
    }

    /// <summary>
    /// 頭の表情を切り替える関数
    /// </summary>
    public void SetFacial(bool b)
    {
        if (isTransparent)
        {
            vrmAnimator.SetBool("IsFacial", b);
        }
    }

    public void UpdateDragWindow(bool value)
    {
        if (stateMachine.currentState == dragedState)
        {
            uniWindowController.IsNoClickThrough = value;
        }
    }


    public void UpdateDebug()
    {
    }

    void UpdateCheckDesktopTop()
    {
        currentDesktopWindow = null;

        //デスクトップの座標取得
        Vector2 vec = uniWindowController.ScreenPositionToClientPoint(new Vector2(posX, posY - 20));

        posX = (int)vec.x + wcx;
        posY = (int)vec.y + wcy;
        placeType = PlaceType.Desktop;

        //✅pythonのウィンドウ判定
        currentDesktopWindow = windowList.desktopWindow;
        if (PythonSettingUtility.isArmIkSetting == true)
        {
            isArmIk = true;
            PythonSettingUtility.isArmIkSetting = false;

        }
        if (PythonSettingUtility.isUpdateMoveLimit == true)
        {
            PythonSettingUtility.isUpdateMoveLimit = false;
        }

        //✅レイヤーマスクからデスクトップ枠を検出する
        RaycastHit hit;
        Transform hitTransform;
        if (Physics.Raycast(transform.position, new Vector3(0, -5f, 0), out hit, 5, desktopEdgeLayerMask))
        {
            //あるならデスクトップが　下にある　状態にしてキャラクターを見る
            hitTransform = hit.transform;
            toJumpWindow = windowList.desktopWindow;
            toJumpWindow.uniqueID = -100;

            if (hitTransform != null)
            {
                if (hitTransform.GetComponent<LeftCollider>() != null)
                {
                    tumamareState = TumamareState.FollowDesktopLeft;
                }
                if (hitTransform.GetComponent<RightCollider>() != null)
                {
                    tumamareState = TumamareState.FollowDesktopRight;
                }
                if (hitTransform.GetComponent<LeftCollider>() == null && hitTransform.GetComponent<RightCollider>() == null)
                {
                    tumamareState = TumamareState.Tumamare;
                }

                float width = currentDesktopWindow.rawWidth;
                float height = currentDesktopWindow.rect.top - uniWindowController.PointerPosition.y;

                if (assetBundleType == AssetBundleType.Custom)
                {
                    opponentAnchorX = Remap(width, minWindowSize, maxWindowSize, 0f, 0.8f);
                    opponentAnchorY = Remap(height, minWindowSize, maxWindowSize, 0f, -0.3f);
                }
                if (assetBundleType == AssetBundleType.Sys)
                {
                    opponentAnchorX = Remap(width, minWindowSize, maxWindowSize, 0f, 0.8f);
                    opponentAnchorY = Remap(height, minWindowSize, maxWindowSize, 0f, 0.5f);
                }
            }
        }
        else
        {
            //ないならターゲットをカーソル位置に据え置いてレイを飛ばしているキャラクターを見る
            hitTransform = null;
            tumamareState = TumamareState.NoTumamare;

            opponentAnchorX = 0f;
            opponentAnchorY = 0.7f;
        }

        bool windowHit = Physics.Raycast(transform.position, new Vector3(0, -5f, 0), out hit, Mathf.Infinity, layerMaskWindow);

        if (windowHit && tumamareState == TumamareState.NoTumamare)
        {
            //ウィンドウを検出してなおかつデスクトップウィンドウ検出しない場合のみ

            if (windowList.desktopWindow.uniqueID != hit.collider.GetComponent<SyveMex.Window>().uniqueID)
            {
                tumamareState = TumamareState.FollowWindowTop;
                toJumpWindow = hit.collider.GetComponent<SyveMex.Window>();
                isIdle = false;
                idleAnimTime = 3f;
                if (disableScreenCoroutine != null)
                {
                    StopCoroutine(disableScreenCoroutine);
                }
                DisableScreenFrameTime(3);
                isTransparent = true;
            }
        }
        switch (tumamareState)
        {
            case TumamareState.FollowWindowTop:
                bool isHead = Physics.Raycast(transform.position, new Vector3(0, -5f, 0), out hit, Mathf.Infinity, charaHeadLayerMask);

                isRayHeadHit = isHead;

                if (isHead)
                {
                    if (bottomWindowCube.transform.position.y > transform.position.y)
                    {
                        isRayHeadHit = false;
                    }
                    else
                    {
                        windowHit = Physics.Raycast(transform.position, new Vector3(0, -5f, 0), out hit, Mathf.Infinity, layerMaskWindow);

                        if (windowHit)
                        {
                            opponentWindow = hit.collider.gameObject.GetComponent<SyveMex.Window>();
                            isIdle = false;
                            idleAnimTime = 3f;

                            preWindowPos.x = toJumpWindow.rect.left;
                            preWindowPos.y = toJumpWindow.rect.right;

                            if (disableScreenCoroutine != null)
                            {
                                StopCoroutine(disableScreenCoroutine);
                            }
                            DisableScreenFrameTime(3);
                            isTransparent = true;
                            if (toJumpWindow.uniqueID != opponentWindow.uniqueID)
                            {
                                tumamareState = TumamareState.NoTumamare;
                                toJumpWindow = opponentWindow;
                                SetWindowPosZ(toJumpWindow, 0);

                            }
                        }
                    }
                }
                break;

            case TumamareState.Tumamare:
                 isSideHit = Physics.Raycast(transform.position, new Vector3(0, -5f, 0), out hit, Mathf.Infinity, layerMaskSide);
                break;
        }
    }

    void UpdateCheckDesktopSide()
    {
        //✅デスクトップ検知用のレイの修正
        RaycastHit edgeHit;
        bool isEdgeHit;

        if (placeType == PlaceType.Taskbar)
        {
            isEdgeHit = Physics.Raycast(transform.position + new Vector3(0, 5.1f, 0), new Vector3(0, -5f, 0), out edgeHit, 5 + 0.1f, desktopEdgeLayerMask);
            Debug.DrawRay(transform.position + new Vector3(0, 5.1f, 0), new Vector3(0, -5f, 0), Color.magenta, 2.0f);
        }
        else
        {
            isEdgeHit = Physics.Raycast(transform.position, new Vector3(0, -5f, 0), out edgeHit, 5, desktopEdgeLayerMask);
        }
    }


    void UpdateCheckWindowTop()
    {
        RaycastHit hit;

        switch (tumamareState)
        {
            case TumamareState.FollowWindowTop:
                bool isHead = Physics.Raycast(transform.position, new Vector3(0, -5f, 0), out hit, Mathf.Infinity, charaHeadLayerMask);
                Debug.DrawRay(transform.position, new Vector3(0, -5f, 0), Color.green);
                isRayHeadHit = isHead;
                if (!isHead)
                {
                    Debug.DrawRay(transform.position, new Vector3(0, -5f, 0), Color.cyan);
                    tumamareState = TumamareState.NoTumamare;
                    DisableScreenFrameTime(3);
                    toJumpWindow = null;
                    opponentWindow = null;
                }
                else
                {

                    if (bottomWindowCube.transform.position.y > transform.position.y)
                    {
                        Debug.DrawRay(transform.position, new Vector3(0, -5f, 0), Color.blue);
                        isRayHeadHit = false;
                        tumamareState = TumamareState.NoTumamare;
                        DisableScreenFrameTime(3);
                        toJumpWindow = null;
                        opponentWindow = null;
                    }
                    else
                    {
                        Debug.DrawRay(transform.position, new Vector3(0, -5f, 0), Color.red);
                        if (toJumpWindow != null)
                        {
                            preWindowPos.x = toJumpWindow.rect.left;
                            preWindowPos.y = toJumpWindow.rect.right;

                            float height = toJumpWindow.rect.top - uniWindowController.PointerPosition.y;
                            float toJumpWindowHeight = toJumpWindow.rect.bottom - toJumpWindow.rect.top;

                            if (height >= toJumpWindowHeight)
                            {
                                opponentAnchorY = 0.2f;
                            }
                        }
                    }

                }
                break;

            default:
                opponentAnchorX = 0.0f;
                opponentAnchorY = 0.7f;
                tumamareState = TumamareState.NoTumamare;
                break;
        }

    }



    void UpdateTumamare()
    {
        switch (tumamareState)
        {
            //無限切断機能の更新処理
            case TumamareState.Tumamare:
                //spWindowがNullの時にはリストから更新する
                if (currentDesktopWindow == null)
                {
                    windowList.SetDesktopWindow(posX, posY);
                }

                if (isSideHit)
                {

                    MoveToTaskbarWindow();

                    SetWindowTransparent(false);
                    if (isHiding)
                    {
                        //カメラの向きから何メートル離すか
                        cameraOffset = new Vector3(0, 500, 1100);

                        SetFacial(false);

                        tumamareState = TumamareState.NoTumamare;
                        DisableScreenFrameTime(3);
                        toJumpWindow = null;
                        opponentWindow = null;
                    }

                }
                else
                {

                    DisableScreenFrameTime(3);
                }
                break;
            //ウィンドウの上に乗る挙動
            case TumamareState.FollowWindowTop:
                lookAtToggle.isOn = true;

                lookAtIK.solver.target = lookAtCubeTransform;
                lookAtCubeTransform.position = new Vector3(-5000f, -10000, transform.position.z + 2000);

                if (toJumpWindow != null)
                {
                    preWindowPos.x = toJumpWindow.rect.left;
                    preWindowPos.y = toJumpWindow.rect.right;
                }

                int val;
                if (preWindowPos.x > uniWindowController.PointerPosition.x)
                {
                    val = 1;
                    isWindowFollow = true;
                }
                else if (preWindowPos.y < uniWindowController.PointerPosition.x)
                {
                    val = 2;
                    isWindowFollow = true;
                }
                else
                {
                    val = 0;
                    isWindowFollow = false;
                }

                switch (val)
                {
                    case 0:
                        //ウィンドウからカーソルが離れた状態
                        tumamareState = TumamareState.NoTumamare;
                        break;

                }
                break;

            //歩く挙動
            case TumamareState.FollowDesktopLeft:
            case TumamareState.FollowDesktopRight:

                if (windowList.taskbarWindow != currentDesktopWindow)
                {
                    tumamareState = TumamareState.NoTumamare;
                }

                moveFlag = false;
                if (toJumpWindow != null)
                {
                    preWindowPos.x = toJumpWindow.rect.bottom;
                    preWindowPos.y = toJumpWindow.rect.right;
                }

                SetWindowTransparent(false);

                if (tumamareState == TumamareState.FollowDesktopLeft)
                {
                    transform.position = LerpDeltaTime(transform.position, new Vector3(0 - windowSizeHeight, 20, this.transform.position.z), 5);

                    //モデルが右を向く
                    vrmRoot.transform.eulerAngles = new Vector3(0f, 10f, 0f);//✅ キャラクター回転
                    bool isLeftHit = Physics.Raycast(transform.position, new Vector3(-5f, 0, 0), 5, desktopEdgeLayerMask);
                    if (isLeftHit)
                    {
                        //プレイヤーがチラチラしないように最後位置を調整する
                        transform.position = new Vector3(0 - windowSizeHeight - 1, 20, this.transform.position.z);

                        tumamareState = TumamareState.NoTumamare;
                        DisableScreenFrameTime(3);
                    }
                }
                else if (tumamareState == TumamareState.FollowDesktopRight)
                {
                    transform.position = LerpDeltaTime(transform.position, new Vector3(Screen.width + windowSizeHeight, 20, this.transform.position.z), 5);

                    //モデルが左を向く
                    vrmRoot.transform.eulerAngles = new Vector3(0f, -10f, 0f);

                    //✅ レイヤーマスクで、デスクトップ内にいる時　横歩く処理
                    bool isRightHit = Physics.Raycast(transform.position, new Vector3(5f, 0, 0), 5, desktopEdgeLayerMask);
                    if (isRightHit)
                    {
                        //プレイヤーがチラチラしないように最後位置を調整する
                        transform.position = new Vector3(Screen.width + windowSizeHeight + 1, 20, this.transform.position.z);

                        tumamareState = TumamareState.NoTumamare;
                        DisableScreenFrameTime(3);
                    }
                }
                break;

            default:

                break;
        }
    }

    void UpdateRadomIdleAnimation()
    {
        //idleState  [41 70　179 　77]　合計367

        if (isTransparent)
        {
            if (isIdle && tumamareState != TumamareState.Tumamare)
            {
                if (idleAnimTime <= 0)
                {
                    //出現率を計算
                    animFrequency = UnityEngine.Random.Range(0f, 1f);

                    //アイドル状態01
                    // 41　/367 ＝　11.01％

                    Debug.Log(animFrequency);
                    if (animFrequency <= 0.11f)
                    {
                        nadenadeCount = 0;
                        menuManager.kuttuki.GetComponent<CapsuleCollider>().enabled = false;
                        menuManager.nadenade.GetComponent<CapsuleCollider>().enabled = true;
                        switch (assetBundleType)
                        {
                            case AssetBundleType.Custom:
                                PlayAnim(StateChanger.twink, 1.0f);
                                break;
                        }

                        idleAnimTime = 6;
                    }

                    animFrequency -= 0.11f;

                    if (animFrequency < 0)
                    {
                        return;
                    }

                    //アイドル状態02
                    //( 41 　＋ 70)　/367 ＝　30.01　％
                    if (animFrequency <= 0.30f)
                    {
                        idleAnimTime = 3;
                        return;
                    }
                    animFrequency -= 0.30f;

                    if (animFrequency < 0)
                    {
                        return;
                    }

                    //アイドル状態03
                    //( 41 　＋ 70 　＋　179)　/367 ＝　69.48　％
                    if (animFrequency <= 0.69f)
                    {
                        return;
                    }
                    animFrequency -= 0.69f;

                    if (animFrequency < 0)
                    {
                        return;
                    }

                    //アイドル状態04
                    //( 41 　＋ 70 　＋　179　＋77  )　/367 ＝　90.98　％
                    if (animFrequency <= 0.90f)
                    {
                        menuManager.kuttuki.GetComponent<CapsuleCollider>().enabled = true;
                        menuManager.nadenade.GetComponent<CapsuleCollider>().enabled = false;
                        switch (assetBundleType)
                        {
                            case AssetBundleType.Custom:
                                PlayAnim(StateChanger.hiding, 1.0f);
                                break;
                        }
                        return;
                    }
                    animFrequency -= 0.72f;

                    if (animFrequency < 0)
                    {
                        return;
                    }
                    //アイドル状態04
                    //( 41 　+ 70 　＋　179　＋77　+32  )　/367 ＝　100％
                    else
                    {
                        return;
                    }
                }
            }
        }
    }

    public void UpdateNadeNade()
    {
        if (tumamareState == TumamareState.Tumamare)
        {
            return;
        }

        if (nadenadeCount >= 30)
        {
            switch (assetBundleType)
            {
                case AssetBundleType.Custom:
                    PlayAnim(StateChanger.jusHi, 0.1f);//筋スピン
                    break;
            }
            return;
        }
    }
    void UpdateTuttuki()
    {
        if (tumamareState == TumamareState.Tumamare)
        {
            return;
        }
    }

    public void UpdateMenu()
    {
    }


    /// <summary>
    /// 魔除け機能の切り替え
    /// </summary>
    void UpdateCurrentDesktop()
    {
        //️ウィンドウの色を透明にする
        uniWindowController.TransparentColor = new Color(0, 0, 0, 1);

        if (String.IsNullOrEmpty(menuManager.saveData.modName))
        {
            InstantiateModel(AssetBundleType.Sys);
        }
        else
        {
            InstantiateModel(AssetBundleType.Custom);
        }

        windowList.SetDesktopWindow(posX, posY);

        if (stateMachine.currentState != appearanceState)
        {
            SetWindowSize();
        }
    }

    void UpdateMagicaWindZone()
    {
        magicaWindZone.mode = MagicaWindZone.Mode.SphereDirection;
        magicaWindZone.size = new Vector3(0.1f, 0.1f, 0.1f);

        magicaWindZone.main = 0.1f;

        magicaWindZone.transform.localScale = new Vector3(100f, 100f, 100f);

        if (tumamareState == TumamareState.Tumamare)
        {
            magicaWindZone.transform.localRotation = Quaternion.Euler(0f, Mathf.Clamp(transform.position.x - Screen.width, -180, 0), 0f);
        }
        else
        {
            magicaWindZone.transform.localRotation = Quaternion.Euler(0f, Mathf.Clamp(transform.position.x - Screen.width, -180, 180), 0f);
        }
        magicaWindZone.enabled = isWindowFollow;
    }

    /// <summary>
    /// デバッグ情報の表示
    /// </summary>
    void UpdateDebugText()
    {
        float width = currentDesktopWindow.rawWidth;
        float height = currentDesktopWindow.rect.top - uniWindowController.PointerPosition.y;


        debugStr = "";
        debugText.text = "";

        debugStr += "[IsMouseOver：" + isMouseOver + "]\n";

        debugStr += "Posi " + transform.position + "\n";
        debugStr += "AverageFPS : " + fpsCounter.AverageFPS + "\n";
        debugStr += "MinFPS     : " + fpsCounter.MinFPS + "\n";
        debugStr += "animFrequency : " + animFrequency + "\n";


        debugStr += "AssetBundleType : " + assetBundleType + "\n";
        debugStr += "idleAnimTime : " + idleAnimTime + "\n";
        debugStr += "width : " + width + "\n";
        debugStr += "height : " + height + "\n";
        debugStr += "minWindowSize : " + minWindowSize + "\n";
        debugStr += "maxWindowSize : " + maxWindowSize + "\n";
        debugStr += "width : " + Remap(width, minWindowSize, maxWindowSize, 0f, 0.8f) + "\n";
        debugStr += "height : " + Remap(height, minWindowSize, maxWindowSize, 0f, -0.75f) + "\n";
        debugStr += "x : " + opponentAnchorX + "\n";
        debugStr += "y : " + opponentAnchorY + "\n";
        debugStr += "hideState : " + hideState + "\n";
        debugStr += "tumamareState : " + tumamareState + "\n";
        debugStr += "isSideHit : " + isSideHit + "\n";
        debugStr += "version : " + Application.unityVersion + "\n";
        debugStr += "windowListNum : " + windowList.windowList.Count + "\n";
        debugStr += "targetpos : " + (moveTween == null || moveTween.target == null ? Vector3.zero : moveTween.target) + "\n";
        debugStr += "pos : " + transform.position + "\n";

        foreach (var item in windowList.windowList)
        {
            if (item == null) continue;
            debugStr += item.uniqueID;
            debugStr += ":";
            debugStr += item.processName + "(" + item.className + ")";
            debugStr += "\n";
        }

        debugStr += "9";
        switch (tumamareAnimName)
        {
            case "Movement_bdash_L":
                debugStr = "9" + 1;
                break;
            case "Movement_bdash_R":
                debugStr = "9" + 2;
                break;
            case "Movement_fdash_L":
                debugStr = "9" + 3;
                break;
            case "Movement_fdash_R":
                debugStr = "9" + 4;
                break;
            case "Walk_mhjk_L":
                debugStr = "9" + 5;
                break;
            case "Walk_mhjk_R":
                debugStr = "9" + 6;
                break;
            case "Twerk":
                debugStr = "9" + 7;
                break;
            case "Movement_dash_L90":
                debugStr = "9" + 8;
                break;
            case "Walk_qkni_R":
                debugStr = "9" + 9;
                break;
            case "Movement_L_Motorbike":
                debugStr = "9" + 12;
                break;
            case "Movement_R_Motorbike":
                debugStr = "9" + 13;
                break;
            case "Walk_Sp02":
                debugStr = "9" + 14;
                break;
            case "Walk_Sp03":
                debugStr = "9" + 15;
                break;
            case "Movement_dash_R180":
                debugStr = "9" + 16;
                break;
            case "Sitting":
                debugStr = "9" + 0;
                break;
        }
        debugText.text += debugStr;

        SyveMex.WindowList.DesktopWindow desktopWindow = windowList.desktopWindow;
        windowListText.text = "";
        foreach (var item in windowList.windowList)
        {
            if (item == null) continue;
            windowListText.text += item.uniqueID;
            windowListText.text += ":";
            windowListText.text += item.processName + "(" + item.className + ")";
            windowListText.text += "\n";
        }

        //デスクトップのサイズを取得
        desktopWindow.rawWidth = SyveMex.Windows.GetDesktopWindowWidth();
        desktopWindow.rawHeight = SyveMex.Windows.GetDesktopWindowHeight();

        if (isTransparent)
        {
            debugText.enabled = true;
            windowListText.enabled = true;
        }
        else
        {
            debugText.enabled = false;
            windowListText.enabled = false;
        }
    }
    /** <<<<<<<<<<<<<<<<<<<<<<<<<<<< Updateここまで <<<<<<<<<<<<<<<<<<<<<<<<<<<< */


    void OnAnimDropdown(int index)
    {
        animIndex = index;
    }

    void SitVRM()
    {
    }
    void HideVRM()
    {
    }


    void UpdateMouseOver()
    {
        Ray ray = Camera.main.ScreenPointToRay(new Vector3(uniWindowController.PointerPosition.x, uniWindowController.PointerPosition.y, 0));
        RaycastHit hit;

        if (Physics.Raycast(ray.origin, ray.direction, out hit, Mathf.Infinity, mouseOverMask))
        {

            bool isClientHit = false;
            foreach (var item in vrmTransformList)
            {
                if (item == null)
                {
                    continue;
                }

                if (hit.transform.name == item.name)
                {
                    isMouseOver = true;
                    isClientHit = true;
                }
            }

            if (!isClientHit)
            {
                isMouseOver = false;
            }
        }
        else
        {
            isMouseOver = false;
        }

        hideButton.gameObject.SetActive((isMouseOver || menuManager.IsForMenuContent || isApplicationAwaking || menuManager.IsOpenDarger) && !isHiding);

        quitButton.gameObject.SetActive((isMouseOver || menuManager.IsForMenuContent || isApplicationAwaking || menuManager.IsOpenDarger) && !isHiding);

        if (isMouseOver)
        {
            uniWindowController.IsNoClickThrough = true;
            SkipTrasition();
        }

        //🍓格納ボタンの挙動
        hideButton.onClick.RemoveAllListeners();
        hideButton.onClick.AddListener(() =>
        {
            if (isHiding)
            {
                tumamareState = TumamareState.NoTumamare;
            }
            else
            {
                Vector3 finalPos = menuCanvasRectTransform.rect.center + menuCanvasRectTransform.anchoredPosition;
                float differece = Mathf.Clamp(menuCanvasRectTransform.rect.xMax, 500, Mathf.Infinity);
                hideButton.GetComponent<RectTransform>().localPosition = new Vector3(Mathf.Clamp((posX - windowSizeHeight * 0.628f) * 3.4f - differece, -differece, 600), -70f, transform.position.z);

                bool isOverMenu = ((posX > finalPos.x) && (posX < finalPos.x + menuCanvasRectTransform.rect.width)) && ((posY < finalPos.y) && (posY > finalPos.y - menuCanvasRectTransform.rect.height));

                if (isOverMenu)
                {
                    menuManager.messageManager.Notify_AddMessage("VRMメニューを開くことはできません", "", 2);
                    return;
                }
                else
                {
                    clickPoint = uniWindowController.PointerPosition;

                    DragedState.dragTime = 0;
                }
            }
        });

        //メニュー閉じるボタンの挙動
        hideIconButton.onClick.RemoveAllListeners();
        hideIconButton.onClick.AddListener(() => { menuManager.HideMenu(); });

        //格納ボタンにマウスオーバーした時のエフェクト
        Vector3 boundsRate = new Vector3((boundsMax.x - boundsMin.x) * 0.5f, (boundsMax.y - boundsMin.y) * 0.5f, (boundsMax.z - boundsMin.z) * 0.5f);

        iconFloatDuration += Time.deltaTime * 5f;
        if (isMouseOver)
        {
            iconFloatDuration = Mathf.Clamp(iconFloatDuration - Mathf.Max(1, Time.deltaTime * 15f), 0, 100);
            Vector2 pos = new Vector2(posX - (windowSizeHeight * 0.628f) * 0.5f, posY - (windowSizeHeight * 0.56f) * 0.9f);
            iconTarget.transform.position = pos;
            iconCanvasGroup.alpha = Mathf.Clamp(iconCanvasGroup.alpha - Time.deltaTime * 3f, 0, 1);
        }
        else
        {
            Vector2 pos = new Vector2(posX, posY + windowSizeHeight * 0.5f - 50);
            iconTarget.transform.position = pos;
            iconCanvasGroup.alpha = Mathf.Clamp(iconCanvasGroup.alpha + Time.deltaTime * 3f, 0, 1);
        }

        iconTarget.transform.position = new Vector3(iconTarget.transform.position.x, iconTarget.transform.position.y + Mathf.Sin(iconFloatDuration) * (boundsRate.y * 0.05f), transform.position.z);
    }

    public void UpdateLookAtIK()
    {
        vrmBlinker = GetComponent<VRM10Blinker>();

        if (vrmBlinker != null)
        {
            if (!isMouseOver && isTransparent)
            {
                vrmBlinker.Enabled = true;
            }
        }

        lookAtController.target = frontCube.transform;
    }

    public void UpdateArmIK()
    {
        vrmBlinker = GetComponent<VRM10Blinker>();

        if (vrmBlinker != null)
        {
            if (!isMouseOver && isTransparent)
            {
                vrmBlinker.Enabled = true;
            }
        }

        float distance = 1500000;

        if (Physics.Raycast(handRightCollider.transform.position, new Vector3(0f, 0f, 1f), out RaycastHit rightHit, distance, layerMaskDesktop | layerMaskWindow, QueryTriggerInteraction.Ignore))
        {
            isRightHandHit = true;
            ikTargetRight.transform.position = rightHit.point;

        }
        else
        {
            isRightHandHit = false;
            ikTargetRight.transform.localPosition = new Vector3(3000f, 2000f, -15000f);
        }

        if (Physics.Raycast(handLeftCollider.transform.position, new Vector3(0f, 0f, 1f), out RaycastHit leftHit, distance, layerMaskDesktop | layerMaskWindow, QueryTriggerInteraction.Ignore))
        {
            isLeftHandHit = true;
            ikTargetLeft.transform.position = leftHit.point;

        }
        else
        {
            isLeftHandHit = false;
            ikTargetLeft.transform.localPosition = new Vector3(3000f, 2000f, -15000f);
        }
        Vector3 pos = ikTargetParent.transform.position;

        //左手のターゲットがウィンドウに当たっている
        if (isLeftHandHit && !isRightHandHit)
        {
            armLeftIK.solver.target = ikTargetLeft.transform;
            armLeftIK.solver.IKPositionWeight = LerpDeltaTime(armLeftIK.solver.IKPositionWeight, 1, 10f);
        }

        //右手のターゲットがウィンドウに当たっている
        if (isRightHandHit && !isLeftHandHit)
        {
            armRightIK.solver.target = ikTargetRight.transform;
            armRightIK.solver.IKPositionWeight = LerpDeltaTime(armRightIK.solver.IKPositionWeight, 1, 10f);
        }

        //両方のターゲットがウィンドウに当たっている
        if (isRightHandHit && isLeftHandHit)
        {
            armLeftIK.solver.target = ikTargetLeft.transform;
            armRightIK.solver.target = ikTargetRight.transform;

            pos = LerpDeltaTime(pos, ikTargetLeft.transform.position - (ikTargetLeft.transform.position - ikTargetRight.transform.position) * 0.5f, 2.0f);

            ikTargetParent.transform.position = pos;

            armLeftIK.solver.IKPositionWeight = LerpDeltaTime(armLeftIK.solver.IKPositionWeight, 1, 10f);
            armRightIK.solver.IKPositionWeight = LerpDeltaTime(armRightIK.solver.IKPositionWeight, 1, 10f);

            armIkTime = 1f;
        }
        else
        {
            armIkTime -= Time.deltaTime * 3f;
            //何もターゲットに当たっていない場合IKの適用を100%から0%にする
            if (!isRightHandHit)
            {
                armRightIK.solver.IKPositionWeight = LerpDeltaTime(armRightIK.solver.IKPositionWeight, 0, 10f);
                ikTargetRight.transform.position = vrmRoot.transform.position + new Vector3(0.5f, 0.8f, 1.5f);

            }
            if (!isLeftHandHit)
            {
                armLeftIK.solver.IKPositionWeight = LerpDeltaTime(armLeftIK.solver.IKPositionWeight, 0, 10f);
                ikTargetLeft.transform.position = vrmRoot.transform.position + new Vector3(-0.5f, 0.8f, 1.5f);
            }
        }
    }

    void OnLookAtToogleClick(bool value)
    {
        lookAtIK.enabled = value;
        isLookAtIK = value;
    }

    /// <summary>
    /// ウィンドウサイズのロック（固定化）を切り替えるトグルボタンの処理
    /// </summary>
    void OnWindowLockToggleClick(bool value)
    {
        windowSizeSlider.interactable = !value;
        isWindowLock = value;
    }

    /// <summary>
    /// ウィンドウサイズのロックを切り替えるボタンの処理
    /// </summary>
    void OnWindowLockButtonClick()
    {
        if (isWindowLock)
        {
            windowSizeSlider.interactable = !isWindowLock;
            isWindowLock = false;
            windowLockToggle.isOn = isWindowLock;
            windowLockIconImage.sprite = windowLockIconFalse;
            windowLockIconImage.GetComponent<RectTransform>().sizeDelta = new Vector2(50, 50);
        }
        else
        {
            windowSizeSlider.interactable = !isWindowLock;
            isWindowLock = true;
            windowLockToggle.isOn = isWindowLock;
            windowLockIconImage.sprite = windowLockIconTrue;
            windowLockIconImage.GetComponent<RectTransform>().sizeDelta = new Vector2(50, 50);
        }
    }

    /// <summary>
    /// ダブルクリックを検出して真偽値を返す
    /// </summary>
    bool IsDoubleClick()
    {
        if (Input.GetMouseButtonDown(0))
        {
            if (doubleClickIntervalTimer > 0f)
            {
                return true;
            }
            else
            {
                doubleClickIntervalTimer = doubleClickInterval;
            }
        }
        return false;
    }

    /// <summary>
    /// ダブルクリック判定が有効な時間を減らしていく関数
    /// </summary>
    void UpdateDoubleClickTimer()
    {
        doubleClickIntervalTimer -= Time.deltaTime;
        if (doubleClickIntervalTimer < 0f)
        {
            doubleClickIntervalTimer = 0f;
        }
    }


    /// <summary>
    /// アプリケーションを終了させる
    /// </summary>
    public void QuitApplication()
    {
#if UNITY_EDITOR
        UnityEditor.EditorApplication.isPlaying = false;
#else
    Application.Quit();
#endif
    }


    /// <summary>
    /// あたり判定の大きさを決めるメソッド
    /// </summary>
    void UpdateBounds()
    {
        if (vrmTransformList == null || vrmTransformList.Count <= 14)
        {
            return;
        }

        Vector3 basePos = (vrmTransformList[7].position + vrmTransformList[8].position + vrmTransformList[10].position + vrmTransformList[14].position) * 0.25f;
        float hideButtonSize = (basePos.y - vrmTransformList[9].position.y) * 3.3f;
        hideButton.GetComponent<RectTransform>().localScale = new Vector3(hideButtonSize, hideButtonSize, hideButtonSize);

        boundsMin = new Vector3(vrmTransformList[5].position.x, vrmTransformList[11].position.y, vrmTransformList[0].position.z - 100.0f);
        boundsMax = new Vector3(vrmTransformList[6].position.x, vrmTransformList[0].position.y, vrmTransformList[6].position.z + 100.0f);
    }

    /// <summary>
    /// カメラの位置を制御する処理
    /// </summary>
    void UpdateCameraPos()
    {
    }


    void SetWindowSize(float widthRatio = 1f, float heightRatio = 1f)
    {
        windowSizeHeight = (int)((Remap(windowSliderValue, minWindowSize, maxWindowSize, 0f, -0.75f) * 920f * widthRatio) + 3);

        vrmRoot.transform.localPosition = Vector3.zero;

        Vector2 size = new Vector2((int)(windowSizeHeight * 0.64f), -(int)(windowSizeHeight * 1.4f));

        //ウィンドウのサイズを挿入
        ResizeWindow(size);
    }

    //windowからドラッグ当たり判定の操作を切り替える関数
    void SetWindowTransparent(bool b)
    {
        uniWindowController.IsNoClickThrough = b;
        isTransparent = b;
    }

    void SetMoveFlag(bool b)
    {
        if (b)
        {
            moveFlag = true;
            preWindowPos = uniWindowController.PointerPosition;
        }
        else
        {
            moveFlag = false;
        }
    }

    /// <summary>
    /// VRMのアニメーターを取得する
    /// </summary>
    void CheckVRMAnimator()
    {
        vrmAnimator = vrmRoot.GetComponentInChildren<Animator>(true);
    }

    /// <summary>
    /// ウィンドウの位置とサイズを設定する
    /// </summary>
    void ResizeWindowPosAndSize(Vector2 pos, Vector2 size)
    {
        uniWindowController.windowPosition = pos;
        uniWindowController.windowSize = size;
    }

    /// <summary>
    /// ウィンドウサイズのリサイズ
    /// </summary>
    public void ResizeWindow(Vector2 size)
    {
        if (isResizeWindowFrame)
        {
            return;
        }


        int sizeX = (int)size.x;
        int ratio = (int)menuManager.saveData.hpScale;
        windowSizeSlider.GetComponent<RectTransform>().sizeDelta = new Vector2(300 * 2, 300 * 2);
        windowSizeSlider.GetComponent<RectTransform>().localScale = new Vector3(ratio * 0.5f, ratio * 0.5f, ratio * 0.5f);
        windowSizeSlider.value = sizeX;

        ResizeWindowPosAndSize(new Vector2(posX, posY), size);
    }

    /// ガラス効果ありのウィンドウにキャラクターを格納する処理
    public SyveMex.Window GetJumpToWindow()
    {
        var targetWindow = windowList.JumpableWindow;
        if (isHiding)
        {
            targetWindow = opponentWindow;
            if (currentDesktopWindow.isTaskbar)
            {
                return null;
            }

            hideState = HideState.JumpOut;
            moveFlag = false;

            PlayAnim("Hiding", animFrequency);
            placeType = PlaceType.Jumping;
            SetFacial(false);

        }
        else
        {

            switch (tumamareState)
            {
                case TumamareState.FollowWindowTop:
                    if (opponentWindow != null)
                    {
                        PlayAnim("Hiding", animFrequency);
                        targetWindow = opponentWindow;
                        hideState = HideState.JumpOut;
                        hideWindow = targetWindow;

                        moveFlag = false;

                        placeType = PlaceType.Jumping;
                        SetFacial(false);
                    }
                    break;

                case TumamareState.Tumamare:


                    PlayAnim("Hiding", animFrequency);

                    targetWindow = windowList.taskbarWindow;
                    hideState = HideState.JumpOut;
                    hideWindow = targetWindow;

                    moveFlag = false;

                    placeType = PlaceType.Jumping;
                    SetFacial(false);

                    break;
            }
        }

        return targetWindow;
    }

    /// <summary>
    /// キャラクターの位置制御
    /// </summary>
    void UpdateWindowPos()
    {
        //キャラクターを移動させる。格納ボタン(おにぎり)の挙動
        switch (hideState)
        {
            case HideState.NonHidding:

                break;
            case HideState.JumpOut:
                switch (tumamareState)
                {
                    case TumamareState.FollowWindowTop:
                        if (opponentWindow != null)
                        {
                            MoveToOpponentWindow(opponentWindow);
                        }
                        else
                        {
                            Debug.Log("あら、opponentWindowがnull");
                        }
                        break;

                    case TumamareState.Tumamare:
                        MoveToTaskbarWindow();

                        break;
                }
                break;

            case HideState.Hided:


                break;

            case HideState.JumpIn:


                break;
        }
        if (isWindowFollow == true && Mathf.Abs(preWindowPos.x - uniWindowController.PointerPosition.x) > 0.5f)
        {
            magicaWindZone.transform.eulerAngles = new Vector3(0f, 180f, 0f);
        }
        transform.position = LerpDeltaTime(transform.position, new Vector3(posX, posY, transform.position.z), 1);
    }

    /// <summary>
    /// 相手にキャラクターをフォローさせるための関数
    /// </summary>
    public void FoliowWindow()
    {
        bool isWindow = tumamareState == TumamareState.FollowWindowTop;
        //windowに追従してモデルを動かす
        if (isWindow)
        {
            //トゥイーンを制御している
            if (moveTween != null)
            {
                float posZ;
                posZ = transform.position.z;

                Vector3 movePos;
                if (opponentWindow != null)
                {
                    movePos = uniWindowController.ClientPointToGlobal(new Vector2(opponentWindow.rawWidth * opponentAnchorX + opponentWindow.rawX, opponentWindow.rawHeight * opponentAnchorY + opponentWindow.rect.bottom));

                    Debug.DrawRay(movePos + new Vector3(0, 1000, 0), new Vector3(0, -2000, 0), Color.red, 10000f);
                    movePos = new Vector3(movePos.x, movePos.y, posZ);
                    if (moveFlag)
                    {
                        if (Mathf.Abs(transform.position.x - movePos.x) > 0.5f)
                        {
                            Tweener moveTweener = moveTween as Tweener;
                            if (placeType == PlaceType.Jumping)
                            {
                                moveTweener?.ChangeEndValue(movePos, duration);
                            }
                            else
                            {
                                moveTweener?.ChangeEndValue(movePos, Vector2.Distance(transform.position, opponentWindow.transform.position) * 0.0025f);
                            }
                        }
                    }
                }

                //windowのフォローの終了
                if (moveTween.IsComplete())
                {
                    moveFlag = false;

                    SetWindowPosZ(opponentWindow, 0);

                    //格納中でないなら
                    if (!isHiding)
                    {
                        placeType = PlaceType.Window;
                    }

                    if (opponentWindow != null)
                    {
                        Vector2 vec = uniWindowController.ClientPointToGlobal(
                        new Vector2(opponentWindow.rawWidth * opponentAnchorX + opponentWindow.rawX,
                        opponentWindow.rawHeight * opponentAnchorY + opponentWindow.rect.bottom));

                        transform.DOMove(new Vector3(vec.x, vec.y, posZ), duration).SetEase(Ease.Linear);
                    }

                }

            }
        }
    }

    public void SetWindowPosZ(SyveMex.Window window, float z)
    {
        if (preOpponentWindow != null)
        {
            //windowのバックを透明にするビヘイビアを持っているかを判定
            WindowBackObject back = WindowBackObject.Hook(preOpponentWindow);
            if (back != null)
            {
                //windowのバック透明化/半透明化を制御
                back.targetHeight = -10;
                back.targetTransparency = WorldData.preTransparency;
            }
        }

        //windowのバック透明化/半透明化するコンポーネントを持っているかチェック
        WindowBackObject backColor = null;

        if (window == null)
        {
            Debug.LogError("window is null !");
            return;
        }
        if (window.pid == -100)
        {
            return;
        }

        try
        {
            backColor = WindowBackObject.Hook(window);
        }

        catch (Exception e)
        {
            Debug.LogError(e.StackTrace);
            return;
        }
        if (backColor != null)
        {
            //クライアント領域は透明にする
            backColor.targetHeight = z;
            backColor.targetTransparency = 0.3f;

            //さっきまで当たってたウィンドウに中間色を入れる
            preOpponentWindow = backColor.window;
        }
    }

    /// <summary>
    /// 相手のウィンドウにモデルを移動させる
    /// </summary>
    void MoveToOpponentWindow(SyveMex.Window opponent)
    {
        if (opponent != null)
        {
            if (opponentWindow != null)
            {
                FoliowWindow();

                Vector2 vec = uniWindowController.ClientPointToGlobal(
                    new Vector2(opponentWindow.rawWidth * opponentAnchorX + opponentWindow.rawX,
                                opponentWindow.rawHeight * opponentAnchorY + opponentWindow.rect.bottom));

                //移動先のポジション
                Vector3 opponentPos = new Vector3(vec.x, vec.y, 0);

                //moveTweenが上書きされても大丈夫なように、完了まで待つ
                if (moveTween != null && moveTween.IsComplete())
                {
                    moveTween = null;
                }

                if (moveTween == null)
                {
                    moveTween = transform.DOMove(opponentPos, Vector2.Distance(transform.position, opponentPos) * 0.0025f).SetEase(Ease.Linear);
                }

                if (opponentWindow.pid != -100)
                {
                    //最上面にする
                    SyveMex.Windows.BringWindowToTop(opponentWindow.hWnd);
                }
                hideState = HideState.Hided;
                hideWindow = null;
                placeType = PlaceType.Window;


                SetFacial(true);
            }
            else
            {
                Debug.Log("あら、opponentWindowがnull");
            }
        }
    }

    /// <summary>
    /// タスクバーにモデルを移動させる
    /// </summary>
    void MoveToTaskbarWindow()
    {
        if (opponentWindow != null)
        {
            if (moveTween != null)
            {
                if (moveTween.IsComplete())
                {
                    moveTween = null;
                }
            }

            if (moveTween == null)
            {
                float taskbarPosY = Screen.height - uniWindowController.GetTaskbarWindowHeight(opponentWindow.hWnd) * 0.5f;
                moveTween = transform.DOMove(new Vector3(opponentWindow.transform.position.x, taskbarPosY, -1), duration);
            }

            hideState = HideState.Hided;
            hideWindow = null;


            placeType = PlaceType.Desktop;
            SetFacial(true);
        }
        else
        {
            Debug.LogError("AAAAAAAAAAAAたすけて");
        }
    }

    void CrossFadeRandomAnim(Animator animator, AnimParams toParams, float fadeTime)
    {
        switch (assetBundleType)
        {

#if UNITY_EDITOR
            case AssetBundleType.Custom:
                vrmAnimator.StartPlayback();

                vrmAnimator.Play(vrmAnimator.runtimeAnimatorController.animationClips[0].name);
                PlayAnim(toParams.animClip.name, fadeTime);

                vrmAnimator.transform.position = new Vector3(1000f, -80f, 500f);

                vrmAnimator.transform.localScale = new Vector3(2000, 1500, 1000);

                break;
#endif

            case AssetBundleType.Sys:
                vrmAnimator.CrossFade(toParams.animator[0], fadeTime, 0);
                break;
        }

    }

    /// <summary>
    /// キャラクター初期化
    /// </summary>
    /// <param name="type"></param>
    public void  InstantiateModel(AssetBundleType type)
    {
        windowSliderValue = 460;
        // 前に読み込んでいたらアンロードする
        if (currentLoadAssetBundle != null)
            currentLoadAssetBundle.Unload(false);

        assetBundleType = type;
        if (assetBundleType == AssetBundleType.Sys)
        {
            vrmHeight = 1;

        }

        //読み込みに使うファイルのパスを作成
        string bundlesPath = "";

        vrmRoot.SetActive(true);

        switch (assetBundleType)
        {
            case AssetBundleType.Custom:
                bundlesPath = Application.persistentDataPath + "/BUNDLES/";
                bundlesPath += String.IsNullOrEmpty(RequestFile.modName) ? "default" : RequestFile.modName;
                ModelExtensions.LoadModelFromPath(vrmRoot, bundlesPath, false);
                break;
            case AssetBundleType.Sys:
                bundlesPath = Application.dataPath;
                bundlesPath += "/../VRM/" + ResourcesUtility.GetDir(string.IsNullOrEmpty(ResourcesUtility.KochiRestNameCushionData) ? menuManager.pathCurrent : menuManager.restPathCurrent) + "/" + menuManager.sysFolderItemName;
                ModelExtensions.LoadModelFromPath(vrmRoot, bundlesPath, false);
                break;
        }
    }

    void LateUpdate()
    {
    }

    /// <summary>
    /// コルーチンを使ったウィンドウのリサイズ処理
    /// </summary>
    IEnumerator CoTuttuki()
    {
        ResizeWindow(new Vector2(920, 920));
        yield return new WaitForSeconds(Time.deltaTime);
        ResizeWindow(new Vector2(920, 920));
    }


    /// <summary>
    /// コルーチンを使ったウィンドウのリサイズ処理
    /// </summary>
    IEnumerator CoNadeNade()
    {
        ResizeWindow(new Vector2(920, 920));
        yield return new WaitForSeconds(Time.deltaTime);
        ResizeWindow(new Vector2(920, 920));
    }

    IEnumerator CoResize()
    {
        //スライダー処理によるウィンドウのリサイズ処理
        isResizeWindowFrame = true;
        ResizeWindow(new Vector2(windowSizeSlider.value, windowSizeSlider.value));
        yield return new WaitForSeconds(Time.deltaTime * 2f);
        yield return new WaitForSeconds(Time.deltaTime * 2f);
        isResizeWindowFrame = false;
    }

    public void OnSizeSettingHandle(BaseEventData data)
    {
        sizeSettingTrigger.OnPointerUp(data as PointerEventData);
    }

    //デスクトップノンアニメーション化処理
    IEnumerator CoDisableScreen(int frameTime)
    {
        //フレームレートを調整
        Application.targetFrameRate = 60;

        //モデルを非表示
        vrmRoot.SetActive(false);
        yield return new WaitForSeconds(0.5f);

        yield return new WaitForSeconds(0.2f);

        //ウィンドウのサイズを決める処理
        Vector2 size;
        if (assetBundleType == AssetBundleType.Sys)
        {
            size = new Vector2(500, 500);
        }
        else
        {
            size = new Vector2(700, 700);
        }
        ResizeWindow(size);
        yield return new WaitForSeconds(Time.deltaTime * frameTime);
    }

    /// <summary>
    /// デスクトップ透明化フレーム時間
    /// </summary>
    public void DisableScreenFrameTime(int frameTime)
    {
        disableScreenCoroutine = StartCoroutine(CoDisableScreen(frameTime));
    }


    float Remap(float value, float fromMin, float fromMax, float toMin, float toMax)
    {
        return (value - fromMin) / (fromMax - fromMin) * (toMax - toMin) + toMin;
    }

    /// <summary>
    /// 滑らかにfloat値を動かす
    /// </summary>
    float LerpDeltaTime(float pos, float target, float dampen)
    {
        return pos + (target - pos) * (1f - (float)Math.Exp(-(double)dampen * Time.deltaTime));
    }

    /// <summary>
    /// デルタタイムを使って滑らかにVector3の値を動かす
    /// </summary>
    Vector3 LerpDeltaTime(Vector3 pos, Vector3 target, float dampen)
    {
        return pos + (target - pos) * (1f - (float)Math.Exp(-(double)dampen * Time.deltaTime));
    }
}
