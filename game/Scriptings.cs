/*
 * Runs a 3D chess board scene in Unity. It builds the square planes and piece objects, turns mouse
 * and touch input into moves, animates the moves C0 queues, and asks an object named Script1 for
 * moves through SendMessage when playing against the computer. Update is the hub: its first call
 * sets up language, mode, planes, prototypes, clocks and the start position, and every call then
 * runs piece animation, engine or check handling, overlay fades, input, undo/redo/new game and the
 * clock coroutine, in that order. The parts talk through shared flags rather than calls: OnGUI and
 * DragDetect raise TakeBackFlag, TakeForwFlag, NewGameFlag, showChoice and hideChoice, and
 * RollBackAction and the fade code in Update consume them. Save and Load write and read a whole
 * game as one compact text string.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using System.IO;

[Serializable]
public partial class Scriptings : MonoBehaviour {
    /// <summary>
    /// Set to "ENG" or "RUS" from the Language preference on the first Update. OnGUI picks its menu
    /// hit boxes by this value, and setLangs acts only on "RUS".
    /// </summary>
    public string Language;
    public GameObject DifferentModelPacks001;
    public GameObject DifferentModelPacks002;
    public GameObject DifferentModelPacks003;
    public GameObject DifferentTexturePacks001;
    public GameObject DifferentTexturePacks002;
    public GameObject DifferentTexturePacks003;
    public Texture2D DifferentMapTexturePacks001;
    public Texture2D DifferentMapTexturePacks002;
    public Texture2D DifferentMapTexturePacks003;
    public Texture2D DifferentMapTexturePacks004;
    public Texture2D DifferentMapTexturePacks005;
    /// <summary>
    /// Set when a promotion starts during a game against the computer. DragDetect turns twoPlayers
    /// on so the engine waits, and Update turns it back off once the promotion panel has faded out.
    /// </summary>
    public bool twoPlayersHoldedPiecePromoted;
    public GameObject NT;
    /// <summary>
    /// Camera orthographic size saved by notaEnable(true) before it sets 35, and restored by
    /// notaEnable(false). The int cast drops any fraction, so a size of 12.7 comes back as 12.
    /// </summary>
    public int ortoSize;
    public bool notaEnabled;
    /// <summary>
    /// GameOMode saved when the notation view is opened from the pause menu. It is handed back to
    /// changeOrtoMode when the view is closed.
    /// </summary>
    public int rememberMode;
    /// <summary>
    /// True only while a load has switched a game against the computer to two players.
    /// RollBackAction, or Load's catch, sets twoPlayers back to false and clears this flag.
    /// </summary>
    public bool rechangeColor = false;
    public float tempX;
    /// <summary>
    /// Engine square the pawn is promoting on. OnGUI moves drag1_at there once a piece is picked on
    /// the panel.
    /// </summary>
    public string showChoiceAT;
    /// <summary>
    /// Also set by tCour when a clock runs out, so a loss on time uses the same overlay as a mate.
    /// </summary>
    public bool checkmate;
    /// <summary>
    /// Shared by the check, checkmate and draw overlays in Update and checkMate. It is false while
    /// an overlay's alpha rises and true once the alpha has reached 1. It is cleared when a move
    /// finishes animating and on undo, redo or new game.
    /// </summary>
    public bool fades;
    /// <summary>
    /// Set once the promotion panel has reached 0.7 alpha, and cleared after the panel has faded
    /// out.
    /// </summary>
    public bool fadesChoice;
    public bool alpha;
    /// <summary>
    /// showChoice opens the promotion panel and blocks DragDetect and camera input. hideChoice
    /// starts the panel's fade-out, and both are cleared when its alpha reaches 0.
    /// </summary>
    public bool showChoice;
    public bool hideChoice;
    public bool firstTouch;
    public GameObject GUIGO;
    public bool Tutorial;
    /// <summary>
    /// While true, OnGUI ignores Escape and menu taps in the paused state.
    /// </summary>
    public bool blockToChoose;
    public bool HighLevel;
    /// <summary>
    /// When false, DoEngineMovements plays the side opposite c0_side. When true, Update calls
    /// checkMate directly and both sides move by hand.
    /// </summary>
    public bool twoPlayers;
    public List<string> tempMoveKilledGO = new List<string>();
    public Material PawnB;
    public Material KnightB;
    public Material KnightW;
    public Material BishopB;
    public Material KingB;
    public Material QueenB;
    public Material RookB;
    /// <summary>
    /// Set by Escape or by the MENU button. While true, DragDetect and camera input stop, and OnGUI
    /// sends taps to the menu items instead of undo and redo.
    /// </summary>
    public bool pause;
    public GameObject PS;
    public GameObject OS;
    public GameObject OS_RUS;
    /// <summary>
    /// Tracks whether OS is shown over the pause menu. The next Escape or MENU tap closes OS first,
    /// and Update clears this flag if OS was deactivated elsewhere.
    /// </summary>
    public bool optionsMenu;
    /// <summary>
    /// The piece object DragDetect lit on selection, and the planes findLights lit for its legal
    /// targets. lightsOff switches them off and empties both.
    /// </summary>
    GameObject lastObjLight;
    List<GameObject> lastPlaceLight = new List<GameObject>();
    public string Name = "Various javascripts";

    /// <summary>
    /// Makes Update run its one-time setup at the start and at the end of its first call.
    /// </summary>
    public bool FirstStart = true;
    /// <summary>
    /// When false, a move jumps in one frame (move_animator is set to 1) and its capture happens at
    /// once.
    /// </summary>
    public bool drawAnim = true;
    public bool setCamSide = false;
    public bool setCamTop = true;
    public int toPromote = 0;
    public int CameraX = 0;
    public int CamXpre = 0;
    public int CamSidepre = 1;
    /// <summary>
    /// Engine square of the selected piece, or empty when nothing is selected.
    /// </summary>
    public string drag1_at = String.Empty;
    /// <summary>
    /// DoPieceMovements counts this down by one per call. RollBackAction waits until both it and
    /// move_animator are zero.
    /// </summary>
    public int drag1_animator = 0;
    /// <summary>
    /// Frames left in the current move animation. A value of 0 while moves are queued means the
    /// next Update starts a new animation.
    /// </summary>
    public int move_animator = 0;
    /// <summary>
    /// Square under the cursor that the selected piece may move to, kept by MouseMovement. Empty
    /// when there is none.
    /// </summary>
    public string mouse_at = String.Empty;
    public string message2show = String.Empty;
    /// <summary>
    /// 0 is idle, 1 means a move is needed, 2 means ready to send, 3 means waiting.
    /// DoEngineMovements moves 0 to 1, OnGUI moves 1 to 2 once a message is set, DoEngineMovements
    /// then sends the request and sets 3, and EngineAnswer sets 0.
    /// </summary>
    public int engineStatus = 0;
    public bool gameover;
    public bool TakeBackFlag;
    public bool TakeForwFlag;
    public bool NewGameFlag;
    /// <summary>
    /// Read from the BotLevel preference and sent to Script1 as a string through JSSetDeep before
    /// each request.
    /// </summary>
    public int chess_strength = 3;
    public c0_4unity_chess C0 = new c0_4unity_chess();
    public bool TcpAccessible = true;
    public bool playTcp;
    /// <summary>
    /// A value of 21 makes DoEngineMovements show a waiting text instead of asking Script1 for a
    /// move.
    /// </summary>
    public int statusTcp;
    public string TcpMessage = String.Empty;
    public Vector2 TcpMess_scrollPosition = Vector2.zero;
    public bool TcpResign;
    public bool TcpDraw;
    public bool TcpNextGame;
    public bool TcpModeCmd;
    public string TcpCmd = String.Empty;
    public bool TcpTakeBackWas;
    public int TcpPreMNr = 0;
    public string TcpPreMCol = String.Empty;
    /// <summary>
    /// Index of the current half-move in the ten max* history strings. DoPieceMovements, undo and
    /// redo move it by one per half-move, and Save stores it.
    /// </summary>
    public int lastToRead;
    /// <summary>
    /// Screen width and height, read once in Start. OnGUI divides mouse positions by them to get
    /// fractions from 0 to 1.
    /// </summary>
    int W;
    int H;
    /// <summary>
    /// Camera pivot angles for the one-finger orbit. The AtTouch pair holds the angles at the
    /// moment the touch began, so each drag is applied relative to that start.
    /// </summary>
    float xAngle;
    float yAngle;
    float xAngleAtTouch;
    float yAngleAtTouch;
    /// <summary>
    /// Mode 2 shows flat model2D sprites and a pinch changes orthographicSize. Mode 0 allows the
    /// gyro or the one-finger orbit. In any other mode a pinch changes fieldOfView.
    /// </summary>
    public int GameOMode;
    public bool allowInverse;
    /// <summary>
    /// Gyro records device support at first start. allowGyro must also be true for Update to rotate
    /// the camera by the gyro, and while it is true the one-finger orbit is blocked.
    /// </summary>
    public bool Gyro;
    public bool allowGyro;
    public bool startMove;
    /// <summary>
    /// Touch positions for the one-finger orbit: firstPoint where the drag started, secondPoint at
    /// the latest move.
    /// </summary>
    public Vector2 firstPoint;
    public Vector2 secondPoint;
    public Vector2 firstPoint2;
    /// <summary>
    /// Move list and history index filled by Load. The next NewGameFlag pass in RollBackAction uses
    /// them and then clears them.
    /// </summary>
    string loadedMoves = String.Empty;
    int loadedLastToRead;
    /// <summary>
    /// Piece counts from GetListOfPieces: index 0 is white, index 1 is black. Kings are not
    /// counted.
    /// </summary>
    public int[] pawns = new int[2];
    public int[] knights = new int[2];
    public int[] rooks = new int[2];
    public int[] queens = new int[2];
    public int[] bishops = new int[2];
    /// <summary>
    /// History strings with one digit per half-move, starting with the position before the first
    /// move, so digit k is the count after k half-moves. Captures never change them; only a
    /// promotion does, lowering the pawn digit by one and raising the chosen type by one. All ten
    /// strings are kept the same length, which Save and Load rely on.
    /// </summary>
    public string maxPawnsW;
    public string maxPawnsB;
    public string maxKnightsW;
    public string maxKnightsB;
    public string maxRooksW;
    public string maxRooksB;
    public string maxBishopsW;
    public string maxBishopsB;
    public string maxQueensW;
    public string maxQueensB;
    /// <summary>
    /// timeLimit turns the clocks on. canTimeSet lets them run; it is false during the first-move
    /// grace period and while a move animates.
    /// </summary>
    public bool timeLimit = false;
    public bool canTimeSet = false;
    /// <summary>
    /// Time.time cut to whole seconds at the last tick. tCour ticks again once Time.time is more
    /// than one second past it.
    /// </summary>
    public int timeCounter = 0;
    /// <summary>
    /// Grace seconds counted down before the clocks start, taken from the FirstMoveTime preference.
    /// </summary>
    public int timeFirstMove = 5;
    /// <summary>
    /// Remaining minutes and seconds for each side. At start the minutes come from GameTime and the
    /// seconds are 0.
    /// </summary>
    public int timeMinutesW = 2;
    public int timeSecondsW;
    public int timeMinutesB = 2;
    public int timeSecondsB;
    public string timeToShowW;
    public string timeToShowB;
    /// <summary>
    /// Lets Update set the Interstitial preference once per scene load, on the first draw or
    /// stalemate.
    /// </summary>
    public bool oneInterstitialForLose;
    /// <summary>
    /// Planes lit by findLastMoveLights for the last move. Both are set together, and they stay set
    /// after their lights go off.
    /// </summary>
    GameObject lastMoveFromPlane;
    GameObject lastMoveToPlane;
    /// <summary>
    /// Set by a successful Load. It tells RollBackAction's new-game pass to keep the loaded history
    /// and clocks.
    /// </summary>
    bool loaded;

    /// <summary>
    /// Swaps the undo, redo, restart, load and save textures to their RUS children, points OS at
    /// OS_RUS and tells GUIControl. Any other language keeps the defaults. Update calls this on the
    /// first frame before anything reads OS, so later options lookups reach the swapped object.
    /// </summary>
    public virtual void setLangs() {
        if (Language == "RUS") {
            ChangeLanguage (GameObject.Find ("undo"), GameObject.Find ("undo/RUS"));
            ChangeLanguage (GameObject.Find ("redo"), GameObject.Find ("redo/RUS"));
            ChangeLanguage (PS.transform.Find ("restart").gameObject, PS.transform.Find ("restart/RUS").gameObject);
            ChangeLanguage (PS.transform.Find ("load").gameObject, PS.transform.Find ("load/RUS").gameObject);
            ChangeLanguage (PS.transform.Find ("save").gameObject, PS.transform.Find ("save/RUS").gameObject);
            OS = OS_RUS;
            ((GUIControl)GameObject.Find ("GUI").GetComponent (typeof(GUIControl))).setLanguage (Language);
        }
    }

    /// <summary>
    /// Both objects need a GUITexture. The first is hidden and the second shown, whatever state
    /// they were in before.
    /// </summary>
    public virtual void ChangeLanguage(GameObject WOFF, GameObject  WON) {
        ((GUITexture)WOFF.GetComponent (typeof(GUITexture))).enabled = false;
        ((GUITexture)WON.GetComponent (typeof(GUITexture))).enabled = true;
    }

    /// <summary>
    /// Opening notation moves CameraPivot to x 17, sets the camera's orthographic size to 35 and
    /// shows NT. Closing puts the pivot back at x 0 and restores the remembered size. OnGUI pairs
    /// each call with changeOrtoMode on OS.
    /// </summary>
    public virtual void notaEnable(bool choice) {
        float h;
        Vector3 vector;
        if (choice == true) {
            notaEnabled = true;
            ((options)OS.GetComponent (typeof(options))).DP.SetActive (false);
            h = 17f;
            vector = GameObject.Find ("CameraPivot").transform.position;
            vector.x = h;
            GameObject.Find ("CameraPivot").transform.position = vector;
            ortoSize = (int)((Camera)((Component)GameObject.Find ("CameraPivot").transform.Find ("Main Camera")).GetComponent (typeof(Camera))).orthographicSize;
            ((Camera)((Component)GameObject.Find ("CameraPivot").transform.Find ("Main Camera")).GetComponent (typeof(Camera))).orthographicSize = (float)35;
            NT.SetActive (true);
        } else {
            notaEnabled = false;
            h = 0f;
            vector = GameObject.Find ("CameraPivot").transform.position;
            vector.x = h;
            GameObject.Find ("CameraPivot").transform.position = vector;
            ((Camera)((Component)GameObject.Find ("CameraPivot").transform.Find ("Main Camera")).GetComponent (typeof(Camera))).orthographicSize = (float)ortoSize;
            NT.SetActive (false);
        }
    }

    /// <summary>
    /// Switches off the lights of the previous last move. It then lights the from and to planes of
    /// C0.c0_D_last_move_was, reading its first four characters as two squares. When c0_side &lt; 0
    /// the planes are named by screen position, so both squares go through Revert_at: a last move
    /// "e2e4" lights plane_d7 and plane_d5.
    /// </summary>
    public virtual void findLastMoveLights() {
        Light light;
        Renderer renderer;
        // lastMoveFromPlane and lastMoveToPlane are always assigned together, so one null check
        // covers both.
        if (lastMoveFromPlane != null) {
            light = lastMoveFromPlane.transform.Find("OldNewMoveLight").gameObject.GetComponent<Light>();
            light.enabled = false;
            renderer = lastMoveFromPlane.transform.Find("LightKeeper").gameObject.GetComponent<Renderer>();
            renderer.enabled = false;
            light = lastMoveToPlane.transform.Find("OldNewMoveLight").gameObject.GetComponent<Light>();
            light.enabled = false;
            renderer = lastMoveToPlane.transform.Find("LightKeeper").gameObject.GetComponent<Renderer>();
            renderer.enabled = false;
        }
        if (C0.c0_D_last_move_was() != String.Empty) {
            if (C0.c0_side < 0) {
                lastMoveFromPlane = GameObject.Find("plane_" + Revert_at(C0.c0_D_last_move_was().Substring(0, 2)));
            } else {
                lastMoveFromPlane = GameObject.Find("plane_" + C0.c0_D_last_move_was().Substring(0, 2));
            }
            light = lastMoveFromPlane.transform.Find("OldNewMoveLight").gameObject.GetComponent<Light>();
            light.enabled = true;
            renderer = lastMoveFromPlane.transform.Find("LightKeeper").gameObject.GetComponent<Renderer>();
            renderer.enabled = true;
            if (C0.c0_side < 0) {
                lastMoveToPlane = GameObject.Find("plane_" + Revert_at(C0.c0_D_last_move_was().Substring(2, 2)));
            } else {
                lastMoveToPlane = GameObject.Find("plane_" + C0.c0_D_last_move_was().Substring(2, 2));
            }
            light = lastMoveToPlane.transform.Find("OldNewMoveLight").gameObject.GetComponent<Light>();
            light.enabled = true;
            renderer = lastMoveToPlane.transform.Find("LightKeeper").gameObject.GetComponent<Renderer>();
            renderer.enabled = true;
        } else {
            if (lastMoveFromPlane != null) {
                light = lastMoveFromPlane.transform.Find("OldNewMoveLight").gameObject.GetComponent<Light>();
                light.enabled = false;
                renderer = lastMoveFromPlane.transform.Find("LightKeeper").gameObject.GetComponent<Renderer>();
                renderer.enabled = false;
                light = lastMoveToPlane.transform.Find("OldNewMoveLight").gameObject.GetComponent<Light>();
                light.enabled = false;
                renderer = lastMoveToPlane.transform.Find("LightKeeper").gameObject.GetComponent<Renderer>();
                renderer.enabled = false;
            }
        }
    }

    /// <summary>
    /// Recounts pawns, knights, bishops, rooks and queens for each colour by scanning all 64
    /// squares through C0.c0_D_what_at. Any code other than the ten listed, including kings and
    /// empty squares, adds nothing.
    /// </summary>
    public virtual void GetListOfPieces() {
        pawns[0] = 0;
        pawns[1] = 0;
        rooks[0] = 0;
        rooks[1] = 0;
        knights[0] = 0;
        knights[1] = 0;
        bishops[0] = 0;
        bishops[1] = 0;
        queens[0] = 0;
        queens[1] = 0;
        string at = null;
        // co 0 to 7 maps to files a to h, and ro runs ranks 1 to 8.
        for (int co = 0; co <= 7; co++) {
            switch (co) {
                case 0:
                    at = "a";
                    break;
                case 1:
                    at = "b";
                    break;
                case 2:
                    at = "c";
                    break;
                case 3:
                    at = "d";
                    break;
                case 4:
                    at = "e";
                    break;
                case 5:
                    at = "f";
                    break;
                case 6:
                    at = "g";
                    break;
                case 7:
                    at = "h";
                    break;
            }
            for (int ro = 1; ro <= 8; ro++) {
                string color1;
                color1 = C0.c0_D_what_at(at + ro);
                switch (color1) {
                    case "wp":
                        pawns[0] = pawns[0] + 1;
                        break;
                    case "bp":
                        pawns[1] = pawns[1] + 1;
                        break;
                    case "wN":
                        knights[0] = knights[0] + 1;
                        break;
                    case "bN":
                        knights[1] = knights[1] + 1;
                        break;
                    case "wB":
                        bishops[0] = bishops[0] + 1;
                        break;
                    case "bB":
                        bishops[1] = bishops[1] + 1;
                        break;
                    case "wR":
                        rooks[0] = rooks[0] + 1;
                        break;
                    case "bR":
                        rooks[1] = rooks[1] + 1;
                        break;
                    case "wQ":
                        queens[0] = queens[0] + 1;
                        break;
                    case "bQ":
                        queens[1] = queens[1] + 1;
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Writes one string with no line breaks: ten single count digits; "[L]", where L is the length
    /// of maxPawnsW, followed by the ten history strings; "[N]" followed by N move-list characters;
    /// the digit count of lastToRead and then lastToRead itself; a side-to-move flag; and a time
    /// flag, followed by the clocks when it is set.
    /// </summary>
    public virtual bool Save(FileInfo file) {
        StreamWriter streamWriter = null;
        if (!file.Exists){
            streamWriter = file.CreateText();
        }else{
            file.Delete();
            streamWriter = file.CreateText();
        }
        // The counts come from the last GetListOfPieces run, in the order pawns, knights, rooks,
        // queens, bishops, white before black. Load reads one character for each count.
        streamWriter.Write(pawns[0].ToString() + pawns[1].ToString() + knights[0].ToString() + knights[1].ToString() + rooks[0].ToString() + rooks[1].ToString() + queens[0].ToString() + queens[1].ToString() + bishops[0].ToString() + bishops[1].ToString());
        // Only maxPawnsW's length is written. Load cuts all ten strings with that length, which
        // works because DoPieceMovements grows all ten together. The history order here (pawns,
        // knights, rooks, bishops, queens) differs from the count order above.
        streamWriter.Write("[" + ((string)maxPawnsW).Length.ToString() + "]" + maxPawnsW + maxPawnsB + maxKnightsW + maxKnightsB + maxRooksW + maxRooksB + maxBishopsW + maxBishopsB + maxQueensW + maxQueensB);
        streamWriter.Write("[" + ((string)C0.c0_moveslistRemembered).Length.ToString() + "]");
        streamWriter.Write((string)C0.c0_moveslistRemembered);
        // Length, then value: a lastToRead of 12 writes "2" and then "12", and Load reads the "2"
        // to know how many digits follow.
        streamWriter.Write(((string)lastToRead.ToString()).Length);
        streamWriter.Write(lastToRead);
        // Writes 1 when C0.c0_sidemoves is positive, which DragDetect reads as white to move, and
        // 0 otherwise.
        if (C0.c0_sidemoves > 0) {
            streamWriter.Write("1");
        } else {
            streamWriter.Write("0");
        }
        if (timeLimit) {
            streamWriter.Write("1");
            // Minutes and seconds are padded to two digits because Load reads exactly two
            // characters for each.
            streamWriter.Write(timeMinutesW.ToString("00"));
            streamWriter.Write(timeMinutesB.ToString("00"));
            if (timeSecondsW < 10) {
                streamWriter.Write("0" + timeSecondsW.ToString());
            } else {
                streamWriter.Write(timeSecondsW);
            }
            if (timeSecondsB < 10) {
                streamWriter.Write("0" + timeSecondsB.ToString());
            } else {
                streamWriter.Write(timeSecondsB);
            }
        } else {
            streamWriter.Write("0");
        }
        streamWriter.Close();
        // The result checks for the file's name under Application.persistentDataPath. It reports
        // the written file only when that file lies in the same folder Load reads from.
        file = new FileInfo(Application.persistentDataPath + "/" + file.Name);
        return file.Exists ? true : false;
    }

    /// <summary>
    /// Reads Application.persistentDataPath/fileName and parses Save's layout by position. It then
    /// raises NewGameFlag so RollBackAction rebuilds the board from the loaded moves on a later
    /// Update. Returns false and keeps the current game if reading or parsing throws.
    /// </summary>
    public virtual bool Load(string fileName) {
        // What Load overwrites before a malformed file fails is kept here and put back in the catch.
        // The piece counts are left out: GetListOfPieces recounts them from the position before
        // anything shows them.
        string[] keptHistory = { maxPawnsW, maxPawnsB, maxKnightsW, maxKnightsB, maxRooksW, maxRooksB, maxBishopsW, maxBishopsB, maxQueensW, maxQueensB, loadedMoves };
        int[] keptState = { loadedLastToRead, C0.c0_sidemoves, timeMinutesW, timeMinutesB, timeSecondsW, timeSecondsB };
        try{
            // A game against the computer is switched to two players for the reload, and
            // rechangeColor remembers to switch it back. RollBackAction applies NewGameFlag only
            // with twoPlayers set, on the player's turn or after game over, so the switch lets the
            // reload go through whichever side moves next.
            if (twoPlayers) {
                rechangeColor = false;
            }else{
                rechangeColor = true;
                twoPlayers = true;
            }
            // File.OpenText throws when the file is missing; that lands in the catch and returns
            // false.
            var sr = File.OpenText(Application.persistentDataPath + "/" + fileName);
            var data = sr.ReadToEnd();
            sr.Close();
            pawns[0] = Convert.ToInt32(data.Substring(0, 1));
            pawns[1] = Convert.ToInt32(data.Substring(1, 1));
            knights[0] = Convert.ToInt32(data.Substring(2, 1));
            knights[1] = Convert.ToInt32(data.Substring(3, 1));
            rooks[0] = Convert.ToInt32(data.Substring(4, 1));
            rooks[1] = Convert.ToInt32(data.Substring(5, 1));
            queens[0] = Convert.ToInt32(data.Substring(6, 1));
            queens[1] = Convert.ToInt32(data.Substring(7, 1));
            bishops[0] = Convert.ToInt32(data.Substring(8, 1));
            bishops[1] = Convert.ToInt32(data.Substring(9, 1));
            // Worked layout with history length 1, no moves, lastToRead 0, white to move and no
            // clock: "8822221122[1]8822222211[0]1010". The first "]" is at index 12, so
            // historyLength is data.Substring(11, 1) = 1. The ten history digits are read from
            // index 13 to 22, leaving pos at 22.
            int pos = 0;
            int historyLength = 0;
            pos = data.IndexOf("]");
            historyLength = Convert.ToInt32(data.Substring(11, pos - 11));
            maxPawnsW = data.Substring(pos + 1, historyLength);
            pos += historyLength;
            maxPawnsB = data.Substring(pos + 1, historyLength);
            pos += historyLength;
            maxKnightsW = data.Substring(pos + 1, historyLength);
            pos += historyLength;
            maxKnightsB = data.Substring(pos + 1, historyLength);
            pos += historyLength;
            maxRooksW = data.Substring(pos + 1, historyLength);
            pos += historyLength;
            maxRooksB = data.Substring(pos + 1, historyLength);
            pos += historyLength;
            maxBishopsW = data.Substring(pos + 1, historyLength);
            pos += historyLength;
            maxBishopsB = data.Substring(pos + 1, historyLength);
            pos += historyLength;
            maxQueensW = data.Substring(pos + 1, historyLength);
            pos += historyLength;
            maxQueensB = data.Substring(pos + 1, historyLength);
            pos += historyLength;
            // In the example pos is 22, the next "[" is at 23 and the next "]" at 25, so N is
            // data.Substring(24, 1) = 0. The substring taken from the "]" keeps N + 1 characters,
            // and the next line drops that leading "]".
            loadedMoves = data.Substring(data.IndexOf("]", pos), Convert.ToInt32(data.Substring(data.IndexOf("[", pos) + 1, data.IndexOf("]", pos) - data.IndexOf("[", pos) - 1)) + 1);
            loadedMoves = loadedMoves.Substring(1, loadedMoves.Length - 1);
            // pos now points at the single digit that tells how many digits of lastToRead
            // follow.
            pos = data.IndexOf("]", pos) + loadedMoves.Length + 1;
            // Example continued: pos = 25 + 0 + 1 = 26, and data[26] is "1", so one digit is read
            // at 27, giving 0. pos then moves to 27, the last digit of lastToRead, so the side
            // flag sits at pos + 1 = 28.
            loadedLastToRead = Convert.ToInt32(data.Substring(pos + 1, Convert.ToInt32(data.Substring(pos, 1))));
            pos += Convert.ToInt32(data.Substring(pos, 1));
            // Each step reads at pos + 1 and then advances pos, so pos always points at the last
            // character consumed.
            if (Convert.ToInt32(data.Substring(pos + 1, 1)) == 1) {
                C0.c0_sidemoves = 1;
            } else {
                C0.c0_sidemoves = -1;
            }
            pos += 1;
            // A time flag of "1" is followed by two characters for each side's minutes, then two
            // characters for each side's seconds.
            if (Convert.ToInt32(data.Substring(pos + 1, 1)) == 1) {
                pos += 1;
                timeMinutesW = Convert.ToInt32(data.Substring(pos + 1, 2));
                pos += 2;
                timeMinutesB = Convert.ToInt32(data.Substring(pos + 1, 2));
                pos += 2;
                timeSecondsW = Convert.ToInt32(data.Substring(pos + 1, 2));
                pos += 2;
                timeSecondsB = Convert.ToInt32(data.Substring(pos + 1, 2));
                // The grace period comes from the current preference, not from the file. Setting
                // canTimeSet to false makes tCour count the grace period down before the restored
                // clocks run.
                timeFirstMove = PlayerPrefs.GetInt("FirstMoveTime", 0);
                timeLimit = true;
                canTimeSet = false;
            } else {
                // In the example the flag at index 29 is "0", so the clock fields keep their
                // current values and only timeLimit changes.
                timeLimit = false;
            }
            // With loaded set, RollBackAction starts from loadedMoves and loadedLastToRead and keeps
            // the restored counts and clocks instead of resetting them.
            loaded = true;
            NewGameFlag = true;
            return true;
        } catch (Exception) {
            // A file that cannot be read leaves the game as it was, against the engine too.
            maxPawnsW = keptHistory[0];
            maxPawnsB = keptHistory[1];
            maxKnightsW = keptHistory[2];
            maxKnightsB = keptHistory[3];
            maxRooksW = keptHistory[4];
            maxRooksB = keptHistory[5];
            maxBishopsW = keptHistory[6];
            maxBishopsB = keptHistory[7];
            maxQueensW = keptHistory[8];
            maxQueensB = keptHistory[9];
            loadedMoves = keptHistory[10];
            loadedLastToRead = keptState[0];
            C0.c0_sidemoves = keptState[1];
            timeMinutesW = keptState[2];
            timeMinutesB = keptState[3];
            timeSecondsW = keptState[4];
            timeSecondsB = keptState[5];
            // Undoes the two-player switch made at the top, but only if this call made it.
            if (rechangeColor) {
                twoPlayers = false;
                rechangeColor = false;
            }
            return false;
        }
    }

    /// <summary>
    /// Handles Escape and mouse-up taps by hit-testing fixed screen fractions and GUI objects, and
    /// sets flags that Update, RollBackAction and GUIControl act on. It moves pieces itself only
    /// for the promotion panel. It also moves engineStatus from 1 to 2.
    /// </summary>
    public virtual void OnGUI() {
        Event thisEvent = Event.current;
        // Escape opens the pause menu. When already paused, it closes OS first if OS is open and
        // otherwise resumes; it does nothing while blockToChoose is set.
        if (thisEvent.isKey && Input.anyKey && thisEvent.keyCode.ToString() == "Escape") {
            if (!pause) {
                pause = true;
                PlayerPrefs.SetInt("Menu", 1);
                PS.SetActive(true);
            } else {
                if (!blockToChoose) {
                    if (optionsMenu) {
                        optionsMenu = false;
                        OS.SetActive(false);
                    } else {
                        pause = false;
                        PlayerPrefs.SetInt("Menu", 0);
                        PS.SetActive(false);
                    }
                }
            }
        }
        GameObject gO = null;
        // Only mouse-up acts here, and it also ends any touch drag by clearing startMove and
        // firstTouch.
        if (Event.current.type == EventType.MouseUp) {
            startMove = false;
            firstTouch = false;
            gO = GameObject.Find("MENU");
            // Hit test against MENU's position and scale in 0-to-1 screen units. GUI y grows
            // downward, so the y bounds use 1 - position.y. With MENU at (0.9, 0.95) and scale
            // 0.1, taps count when x/W is between 0.85 and 0.95 and y/H is between 0.0 and 0.1.
            if ((Event.current.mousePosition.x / W) >= (gO.transform.position.x - gO.transform.localScale.x / 2))
                if ((Event.current.mousePosition.x / W) <= (gO.transform.position.x + gO.transform.localScale.x / 2))
                    if ((Event.current.mousePosition.y / H) >= (1 - gO.transform.position.y - gO.transform.localScale.y / 2))
                        if ((Event.current.mousePosition.y / H) <= (1 - gO.transform.position.y + gO.transform.localScale.y / 2))
                            if (!pause) {
                                pause = true;
                                PlayerPrefs.SetInt("Menu", 1);
                                PS.SetActive(true);
                            } else {
                                if (!blockToChoose) {
                                    if (optionsMenu) {
                                        optionsMenu = false;
                                        OS.SetActive(false);
                                    } else {
                                        pause = false;
                                        PlayerPrefs.SetInt("Menu", 0);
                                        PS.SetActive(false);
                                    }
                                }
                            }
            // Without the promotion panel, a tap while paused is checked against the menu items
            // and the load and save buttons, and a tap while not paused is checked against undo
            // and redo.
            if (!showChoice) {
                if (pause) {
                    if (!blockToChoose) {
                        Debug.Log((Event.current.mousePosition.x / W) + "+" + (Event.current.mousePosition.y / H));
                        // Each item is a rectangle in screen fractions that differs per language.
                        // && binds tighter than ||, so each test reads as (ENG and inside the ENG
                        // box) or (RUS and inside the RUS box). This first item raises NewGameFlag
                        // and closes the menu.
                        if (Language == "ENG" && ((Event.current.mousePosition.x > 0.058f * W) && (Event.current.mousePosition.x < 0.286f * W) && (Event.current.mousePosition.y > 0.385f * H) && (Event.current.mousePosition.y < 0.449f * H)) || Language == "RUS" && (Event.current.mousePosition.x > 0.058f * W) && (Event.current.mousePosition.x < 0.385f * W) && (Event.current.mousePosition.y > 0.380f * H) && (Event.current.mousePosition.y < 0.440f * H)) {
                            NewGameFlag = true;
                            PlayerPrefs.SetInt("Menu", 0);
                            pause = false;
                            PS.SetActive(false);
                        } else if (Language == "ENG" && ((Event.current.mousePosition.x > 0.058f * W) && (Event.current.mousePosition.x < 0.270f * W) && (Event.current.mousePosition.y > 0.503f * H) && (Event.current.mousePosition.y < 0.569f * H)) || Language == "RUS" && (Event.current.mousePosition.x > 0.058f * W) && (Event.current.mousePosition.x < 0.316f * W) && (Event.current.mousePosition.y > 0.503f * H) && (Event.current.mousePosition.y < 0.562f * H)) {
                            if (!notaEnabled) {
                                rememberMode = GameOMode;
                                ((options)OS.GetComponent(typeof(options))).changeOrtoMode(2);
                                notaEnable(true);
                            }else {
                                ((options)OS.GetComponent(typeof(options))).changeOrtoMode(rememberMode);
                                notaEnable(false);
                            }
                            optionsMenu = false;
                            OS.SetActive(false);
                            PlayerPrefs.SetInt("Menu", 0);
                            pause = false;
                            PS.SetActive(false);
                        } else if (Language == "ENG" && ((Event.current.mousePosition.x > 0.058f * W) && (Event.current.mousePosition.x < 0.277f * W) && (Event.current.mousePosition.y > 0.569f * H) && (Event.current.mousePosition.y < 0.720f * H)) || Language == "RUS" && (Event.current.mousePosition.x > 0.058f * W) && (Event.current.mousePosition.x < 0.347f * W) && (Event.current.mousePosition.y > 0.607f * H) && (Event.current.mousePosition.y < 0.672f * H)) {
                            if (!optionsMenu) {
                                optionsMenu = true;
                                OS.SetActive(true);
                            }
                        } else if (Language == "ENG" && ((Event.current.mousePosition.x > 0.058f * W) && (Event.current.mousePosition.x < 0.354f * W) && (Event.current.mousePosition.y > 0.727f * H) && (Event.current.mousePosition.y < 0.807f * H)) || Language == "RUS" && (Event.current.mousePosition.x > 0.058f * W) && (Event.current.mousePosition.x < 0.230f * W) && (Event.current.mousePosition.y > 0.727f * H) && (Event.current.mousePosition.y < 0.804f * H)) {
                            if (PlayerPrefs.GetInt("NoAds", 0) == 0) {
                                PlayerPrefs.SetInt("InterstitialMenu", 1);
                            }
                            PlayerPrefs.SetInt("WaitForLoad", 2);
                        }
                        // The load and save buttons are tested only while OS is closed. They set
                        // flags on GUIControl rather than calling Save or Load here.
                        // GameObject.Find returns null for inactive objects, so a hidden load
                        // button is skipped.
                        if (!optionsMenu) {
                            gO = GameObject.Find("load");
                            if (gO != null) {
                                if ((Event.current.mousePosition.x / W) >= (gO.transform.position.x - gO.transform.localScale.x / 2))
                                    if ((Event.current.mousePosition.x / W) <= (gO.transform.position.x + gO.transform.localScale.x / 2))
                                        if ((Event.current.mousePosition.y / H) >= (1 - gO.transform.position.y - gO.transform.localScale.y / 2))
                                            if ((Event.current.mousePosition.y / H) <= (1 - gO.transform.position.y + gO.transform.localScale.y / 2))
                                                ((GUIControl)GUIGO.GetComponent(typeof(GUIControl))).Load = true;
                                gO = GameObject.Find("save");
                                if ((Event.current.mousePosition.x / W) >= (gO.transform.position.x - gO.transform.localScale.x / 2))
                                    if ((Event.current.mousePosition.x / W) <= (gO.transform.position.x + gO.transform.localScale.x / 2))
                                        if ((Event.current.mousePosition.y / H) >= (1 - gO.transform.position.y - gO.transform.localScale.y / 2))
                                            if ((Event.current.mousePosition.y / H) <= (1 - gO.transform.position.y + gO.transform.localScale.y / 2))
                                                ((GUIControl)GUIGO.GetComponent(typeof(GUIControl))).Save = true;
                            }
                        }
                    }
                }else {
                    // Undo and redo only raise flags. RollBackAction applies them on a later
                    // Update, once no move is animating.
                    gO = GameObject.Find("undo");
                    if ((Event.current.mousePosition.x / W) >= (gO.transform.position.x - gO.transform.localScale.x / 2))
                        if ((Event.current.mousePosition.x / W) <= (gO.transform.position.x + gO.transform.localScale.x / 2))
                            if ((Event.current.mousePosition.y / H) >= (1 - gO.transform.position.y - gO.transform.localScale.y / 2))
                                if ((Event.current.mousePosition.y / H) <= (1 - gO.transform.position.y + gO.transform.localScale.y / 2))
                                    TakeBackFlag = true;
                    gO = GameObject.Find("redo");
                    if ((Event.current.mousePosition.x / W) >= (gO.transform.position.x - gO.transform.localScale.x / 2))
                        if ((Event.current.mousePosition.x / W) <= (gO.transform.position.x + gO.transform.localScale.x / 2))
                            if ((Event.current.mousePosition.y / H) >= (1 - gO.transform.position.y - gO.transform.localScale.y / 2))
                                if ((Event.current.mousePosition.y / H) <= (1 - gO.transform.position.y + gO.transform.localScale.y / 2))
                                    TakeForwFlag = true;
                }
            }else {
                // Promotion panel with four boxes in screen fractions: queen upper left, rook
                // upper right, bishop lower left, knight lower right. Each box sets
                // c0_become_from_engine to its letter before C0.c0_move_to, then flips the side to
                // move and starts the fade-out. A tap outside all four leaves the panel open.
                if ((Event.current.mousePosition.x > 0.354f * W && Event.current.mousePosition.x < 0.484f * W) && (Event.current.mousePosition.y > 0.285f * H && Event.current.mousePosition.y < 0.487f * H)) {
                    C0.c0_become_from_engine = "Q";
                    if (drag1_at.Length > 0) {
                        if (C0.c0_D_can_be_moved(drag1_at, showChoiceAT)) {
                            C0.c0_move_to(drag1_at, showChoiceAT);
                            C0.c0_sidemoves = -C0.c0_sidemoves;
                        }
                    }
                    hideChoice = true;
                } else {
                    if ((Event.current.mousePosition.x > 0.513f * W && Event.current.mousePosition.x < 0.640f * W) && (Event.current.mousePosition.y > 0.288f * H && Event.current.mousePosition.y < 0.485f * H)) {
                        C0.c0_become_from_engine = "R";
                        if (drag1_at.Length > 0) {
                            if (C0.c0_D_can_be_moved(drag1_at, showChoiceAT)) {
                                C0.c0_move_to(drag1_at, showChoiceAT);
                                C0.c0_sidemoves = -C0.c0_sidemoves;
                            }
                        }
                        hideChoice = true;
                    } else {
                        if ((Event.current.mousePosition.x > 0.354f * W && Event.current.mousePosition.x < 0.484f * W) && (Event.current.mousePosition.y > 0.547f * H && Event.current.mousePosition.y < 0.749f * H)) {
                            C0.c0_become_from_engine = "B";
                            if (drag1_at.Length > 0) {
                                if (C0.c0_D_can_be_moved(drag1_at, showChoiceAT)) {
                                    C0.c0_move_to(drag1_at, showChoiceAT);
                                    C0.c0_sidemoves = -C0.c0_sidemoves;
                                }
                            }
                            hideChoice = true;
                        } else {
                            if ((Event.current.mousePosition.x > 0.513f * W && Event.current.mousePosition.x < 0.640f * W) && (Event.current.mousePosition.y > 0.547f * H && Event.current.mousePosition.y < 0.749f * H)) {
                                C0.c0_become_from_engine = "N";
                                if (drag1_at.Length > 0) {
                                    if (C0.c0_D_can_be_moved(drag1_at, showChoiceAT)) {
                                        C0.c0_move_to(drag1_at, showChoiceAT);
                                        C0.c0_sidemoves = -C0.c0_sidemoves;
                                    }
                                }
                                hideChoice = true;
                            }
                        }
                    }
                }
            }
        }
        // engineStatus 1 becomes 2 only while a message is set. DoEngineMovements sets
        // "Calculating..." before it sets status 1, and sends the request at status 2 on its next
        // run.
        if (message2show.Length > 0) {
            if (engineStatus == 1) {
                engineStatus = 2;
            }
        }
    }

    /// <summary>
    /// Hides the Script1, Script2 and Script4 renderers, records the screen size, and activates a
    /// model pack and a board texture chosen by preferences.
    /// </summary>
    public virtual void Start () {
        ((Renderer)GameObject.Find("Script1").GetComponent(typeof(Renderer))).enabled = false;
        ((Renderer)GameObject.Find("Script2").GetComponent(typeof(Renderer))).enabled = false;
        ((Renderer)GameObject.Find("Script4").GetComponent(typeof(Renderer))).enabled = false;
        W = Screen.width;
        H = Screen.height;
        // A models_type of 0, 1 or 2 activates one pack; any other value activates none.
        // TextureMap works the same way for 0 to 4 and leaves the board's own texture for any
        // other value.
        int modelsType = PlayerPrefs.GetInt("models_type", 0);
        if (modelsType == 0) {
            DifferentModelPacks001.SetActive(true);
        } else if (modelsType == 1) {
            DifferentModelPacks002.SetActive(true);
        } else if (modelsType == 2) {
            DifferentModelPacks003.SetActive(true);
        }
        int textureMap = PlayerPrefs.GetInt("TextureMap", 0);
        if (textureMap == 0) {
            ((Renderer)GameObject.Find("board").GetComponent(typeof(Renderer))).material.mainTexture = (Texture)DifferentMapTexturePacks001;
        } else if (textureMap == 1) {
            ((Renderer)GameObject.Find("board").GetComponent(typeof(Renderer))).material.mainTexture = (Texture)DifferentMapTexturePacks002;
        } else if (textureMap == 2) {
            ((Renderer)GameObject.Find("board").GetComponent(typeof(Renderer))).material.mainTexture = (Texture)DifferentMapTexturePacks003;
        } else if (textureMap == 3) {
            ((Renderer)GameObject.Find("board").GetComponent(typeof(Renderer))).material.mainTexture = (Texture)DifferentMapTexturePacks004;
        } else if (textureMap == 4) {
            ((Renderer)GameObject.Find("board").GetComponent(typeof(Renderer))).material.mainTexture = (Texture)DifferentMapTexturePacks005;
        }
    }

    /// <summary>
    /// Runs one clock step and ends after a single yield. Update starts a new one every frame
    /// through timeCheck, so the coroutine holds no state of its own between frames.
    /// </summary>
    public virtual IEnumerator tCour() {
        if (timeLimit && canTimeSet && !checkmate && !gameover) {
            // Ticks at most once per whole second. With timeCounter at 10, the next tick waits
            // until Time.time passes 11; timeCounter then becomes the truncated time, for example
            // 11 for 11.02.
            if (Time.time > timeCounter + 1f){
                // Only the side to move loses time. Against the computer, only the player's side
                // (c0_side) is counted.
                if (C0.c0_sidemoves > 0){
                    if (twoPlayers || (!twoPlayers && C0.c0_side > 0)){
                        timeCounter = (int)(Time.time);
                        timeSecondsW--;
                        // Seconds wrap from -1 to 59 and take off a minute, so 1:00 becomes 0:59.
                        // A minute count of -1 means the time is gone, and white losing on time
                        // shows the 0:1 result.
                        if (timeSecondsW == -1){
                            timeSecondsW = 59;
                            timeMinutesW--;
                            if (timeMinutesW == -1){
                                checkmate = true;
                                message2show = "Checkmate! 0:1";
                                gameover = true;
                                canTimeSet = false;
                            }
                        }
                    }
                } else {
                    if (twoPlayers || (!twoPlayers && C0.c0_side < 0)){
                        tempX = Time.time;
                        timeCounter = (int)(Time.time);
                        timeSecondsB--;
                        if (timeSecondsB == -1) {
                            timeSecondsB = 59;
                            timeMinutesB--;
                            if (timeMinutesB == -1) {
                                checkmate = true;
                                message2show = "Checkmate! 1:0";
                                gameover = true;
                                canTimeSet = false;
                            }
                        }
                    }
                }
                // With two players both clocks are shown. Against the computer only TimeWhite is
                // used, and it shows the player's own clock. Seconds are not padded, so two
                // minutes five seconds shows as 2:5.
                if (twoPlayers) {
                    if (timeMinutesB > -1 && timeMinutesW > -1) {
                        ((GUIText)GameObject.Find("TimeBlack").GetComponent(typeof(GUIText))).text = timeMinutesB + ":" + timeSecondsB;
                        ((GUIText)GameObject.Find("TimeWhite").GetComponent(typeof(GUIText))).text = timeMinutesW + ":" + timeSecondsW;
                    }
                } else {
                    if (timeMinutesB > -1 && timeMinutesW > -1) {
                        if (C0.c0_side < 0) {
                            ((GUIText)GameObject.Find("TimeWhite").GetComponent(typeof(GUIText))).text = timeMinutesB + ":" + timeSecondsB;
                        } else {
                            ((GUIText)GameObject.Find("TimeWhite").GetComponent(typeof(GUIText))).text = timeMinutesW + ":" + timeSecondsW;
                        }
                    }
                }
            }
        } else {
            // Before canTimeSet is on, each whole second takes one from timeFirstMove, and the
            // clocks start when it reaches 0. DoPieceMovements also sets canTimeSet after every
            // animated move.
            if (timeLimit && !canTimeSet && !(Time.time <= timeCounter + 1f)) {
                timeCounter = (int)(Time.time);
                if (timeFirstMove > 0) {
                    timeFirstMove--;
                    if (timeFirstMove <= 0) {
                        canTimeSet = true;
                    }
                }
            }
        }
        yield return null;
    }

    /// <summary>
    /// Update calls this once per frame.
    /// </summary>
    public virtual void timeCheck() {
        StartCoroutine(tCour());
    }

    /// <summary>
    /// Per-frame driver. Its first call also does the one-time setup, where order matters: language
    /// before anything reads OS, planes and prototypes before pieces are created, and the start
    /// position before position2board builds the pieces near the end of the same call.
    /// </summary>
    public virtual void Update() {
        if (FirstStart) {
            // Language preference 0 is ENG and 1 is RUS; any other value keeps the inspector
            // value.
            if (PlayerPrefs.GetInt("Language", 0) == 0) {
                Language = "ENG";
            }else if (PlayerPrefs.GetInt("Language", 0) == 1) {
                Language = "RUS";
            }
            setLangs();
            oneInterstitialForLose = true;
            PlayerPrefs.SetInt("Menu", 0);
            // GameType 1 is a game against the computer; any other value is two players.
            if (PlayerPrefs.GetInt("GameType", 0) == 1) {
                twoPlayers = false;
            }else {
                twoPlayers = true;
            }
            PlanesOnBoard();
            TransformVisualAllToH1();
            // The tutorial starts from a FEN with only a king on e8 and a king on e1. It is set
            // before c0_set_start_position reads it.
            if (Tutorial) {
                C0.c0_start_FEN = "4k3/8/8/8/8/8/8/4K3 w - - 0 70";
            }
            // c0_side is the player's colour: positive plays white, and negative plays black and
            // mirrors the board through Revert_at.
            C0.c0_side = PlayerPrefs.GetInt("MoveColor", 1);
            C0.c0_waitmove = true;
            C0.c0_set_start_position(String.Empty);
            xAngle = 0;
            yAngle = 0;
            GameObject.Find("CameraPivot").transform.rotation = Quaternion.Euler(yAngle, xAngle, 0);
            // A device with a gyroscope starts with gyro camera control on, which also disables
            // the one-finger orbit.
            if (SystemInfo.supportsGyroscope) {
                Input.gyro.enabled = true;
                Gyro = true;
                allowGyro = true;
            }else {
                Gyro = false;
                allowGyro = false;
            }
            chess_strength = PlayerPrefs.GetInt("BotLevel", 3);
            // A nonzero GameTime turns the clocks on with that many minutes per side and zero
            // seconds. TimeBlack is filled only in two-player games, and without clocks both
            // labels are emptied.
            if (PlayerPrefs.GetInt("GameTime", 0) != 0) {
                timeFirstMove = PlayerPrefs.GetInt("FirstMoveTime", 0);
                timeMinutesB = PlayerPrefs.GetInt("GameTime", 0);
                timeMinutesW = PlayerPrefs.GetInt("GameTime", 0);
                timeLimit = true;
                if (twoPlayers) {
                    ((GUIText)GameObject.Find("TimeBlack").GetComponent(typeof(GUIText))).text = timeMinutesB + ":" + timeSecondsB;
                }
                ((GUIText)GameObject.Find("TimeWhite").GetComponent(typeof(GUIText))).text = timeMinutesW + ":" + timeSecondsW;
            } else {
                ((GUIText)GameObject.Find("TimeBlack").GetComponent(typeof(GUIText))).text = string.Empty;
                ((GUIText)GameObject.Find("TimeWhite").GetComponent(typeof(GUIText))).text = string.Empty;
            }
        }
        // Every frame: animate the queued moves, then either run the engine turn, which calls
        // checkMate itself, or, with two players, call checkMate directly.
        DoPieceMovements();
        if (!twoPlayers) {
            DoEngineMovements();
        }
        if (twoPlayers) {
            checkMate();
        }
        // The checkmate overlay's alpha rises by 0.5 per second, so it reaches 1 about two seconds
        // after the mate. Then fades is set and the rise stops.
        if (checkmate) {
            if (!fades) {
                if (((GUITexture)GameObject.Find("Checkmate").GetComponent(typeof(GUITexture))).color.a < 1f) {
                    float help = ((((GUITexture)GameObject.Find("Checkmate").GetComponent(typeof(GUITexture))).color.a) + (0.5f * Time.deltaTime));
                    Color helpC = ((GUITexture)GameObject.Find("Checkmate").GetComponent(typeof(GUITexture))).color;
                    helpC.a = help;
                    ((GUITexture)GameObject.Find("Checkmate").GetComponent(typeof(GUITexture))).color = helpC;
                } else {
                    fades = true;
                }
            }
            if (fades) {
                if (((GUITexture)GameObject.Find("Checkmate").GetComponent(typeof(GUITexture))).color.a > 7f) {
                    float help = ((((GUITexture)GameObject.Find("Checkmate").GetComponent(typeof(GUITexture))).color.a) - (0.5f * Time.deltaTime));
                    Color helpC = ((GUITexture)GameObject.Find("Checkmate").GetComponent(typeof(GUITexture))).color;
                    helpC.a = help;
                    ((GUITexture)GameObject.Find("Checkmate").GetComponent(typeof(GUITexture))).color = helpC;
                }
            }
        } else {
            // A game over without checkmate is a draw. The Draw overlay rises the same way, and
            // the Interstitial preference is set once unless NoAds is set.
            if (gameover && !checkmate) {
                if (oneInterstitialForLose) {
                    if (PlayerPrefs.GetInt("NoAds", 0) == 0) {
                        PlayerPrefs.SetInt("Interstitial", 1);
                        oneInterstitialForLose = false;
                    }
                }
                if (!fades) {
                    if (((GUITexture)GameObject.Find("Draw").GetComponent(typeof(GUITexture))).color.a < 1f) {
                        float help = ((((GUITexture)GameObject.Find("Draw").GetComponent(typeof(GUITexture))).color.a) + (0.5f * Time.deltaTime));
                        Color helpC = ((GUITexture)GameObject.Find("Draw").GetComponent(typeof(GUITexture))).color;
                        helpC.a = help;
                        ((GUITexture)GameObject.Find("Draw").GetComponent(typeof(GUITexture))).color = helpC;
                    } else {
                        fades = true;
                    }
                }
                if (fades) {
                    if (((GUITexture)GameObject.Find("Draw").GetComponent(typeof(GUITexture))).color.a > 7f) {
                        float help = ((((GUITexture)GameObject.Find("Draw").GetComponent(typeof(GUITexture))).color.a) - (0.5f * Time.deltaTime));
                        Color helpC = ((GUITexture)GameObject.Find("Draw").GetComponent(typeof(GUITexture))).color;
                        helpC.a = help;
                        ((GUITexture)GameObject.Find("Draw").GetComponent(typeof(GUITexture))).color = helpC;
                    }
                }
            }
        }
        // While the message stays "Check+", the Check overlay rises to 1 and then falls back to 0
        // at 0.5 per second.
        if (message2show == "Check+") {
            if (!fades) {
                if (((GUITexture)GameObject.Find("Check").GetComponent(typeof(GUITexture))).color.a < 1f) {
                    float help = ((((GUITexture)GameObject.Find("Check").GetComponent(typeof(GUITexture))).color.a) + (0.5f * Time.deltaTime));
                    Color helpC = ((GUITexture)GameObject.Find("Check").GetComponent(typeof(GUITexture))).color;
                    helpC.a = help;
                    ((GUITexture)GameObject.Find("Check").GetComponent(typeof(GUITexture))).color = helpC;
                } else {
                    fades = true;
                }
            }
            if (fades) {
                if (((GUITexture)GameObject.Find("Check").GetComponent(typeof(GUITexture))).color.a > 0) {
                    float help = ((((GUITexture)GameObject.Find("Check").GetComponent(typeof(GUITexture))).color.a) - (0.5f * Time.deltaTime));
                    Color helpC = ((GUITexture)GameObject.Find("Check").GetComponent(typeof(GUITexture))).color;
                    helpC.a = help;
                    ((GUITexture)GameObject.Find("Check").GetComponent(typeof(GUITexture))).color = helpC;
                }
            }
        }
        // The promotion panel for the side to move fades in at 1.5 per second up to 0.7, which
        // takes about half a second. Then fadesChoice marks it done.
        if (showChoice && !hideChoice) {
            if ((!fadesChoice && message2show == String.Empty && C0.c0_sidemoves == 1 && ((GUITexture)GameObject.Find("chooseWhite").GetComponent(typeof(GUITexture))).color.a < 0.7f) || (C0.c0_sidemoves == -1 && ((GUITexture)GameObject.Find("chooseBlack").GetComponent(typeof(GUITexture))).color.a < 0.7f)) {
                if (C0.c0_sidemoves == 1) {
                    float help = ((((GUITexture)GameObject.Find("chooseWhite").GetComponent(typeof(GUITexture))).color.a) + (1.5f * Time.deltaTime));
                    Color helpC = ((GUITexture)GameObject.Find("chooseWhite").GetComponent(typeof(GUITexture))).color;
                    helpC.a = help;
                    ((GUITexture)GameObject.Find("chooseWhite").GetComponent(typeof(GUITexture))).color = helpC;
                } else if (C0.c0_sidemoves == -1) {
                    float help = ((((GUITexture)GameObject.Find("chooseBlack").GetComponent(typeof(GUITexture))).color.a) + (1.5f * Time.deltaTime));
                    Color helpC = ((GUITexture)GameObject.Find("chooseBlack").GetComponent(typeof(GUITexture))).color;
                    helpC.a = help;
                    ((GUITexture)GameObject.Find("chooseBlack").GetComponent(typeof(GUITexture))).color = helpC;
                }
            } else {
                if ((!fadesChoice && C0.c0_sidemoves == 1 && ((GUITexture)GameObject.Find("chooseWhite").GetComponent(typeof(GUITexture))).color.a >= 0.7f) || (C0.c0_sidemoves == -1 && ((GUITexture)GameObject.Find("chooseBlack").GetComponent(typeof(GUITexture))).color.a >= 0.7f)) {
                    fadesChoice = true;
                }
            }
        }
        if (hideChoice) {
            // sidemoves has already flipped by the time the choice is hidden, so -1 fades the
            // white panel and 1 fades the black one, also when the choice came before the panel
            // had faded in.
            if ((C0.c0_sidemoves == -1 && GameObject.Find("chooseWhite").GetComponent<GUITexture>().color.a > 0) || (C0.c0_sidemoves == 1 && GameObject.Find("chooseBlack").GetComponent<GUITexture>().color.a > 0)) {
                if (C0.c0_sidemoves == -1) {
                    float help = ((((GUITexture)GameObject.Find("chooseWhite").GetComponent(typeof(GUITexture))).color.a) - (1.5f * Time.deltaTime));
                    Color helpC = ((GUITexture)GameObject.Find("chooseWhite").GetComponent(typeof(GUITexture))).color;
                    helpC.a = help;
                    ((GUITexture)GameObject.Find("chooseWhite").GetComponent(typeof(GUITexture))).color = helpC;
                } else if (C0.c0_sidemoves == 1) {
                    float help = ((((GUITexture)GameObject.Find("chooseBlack").GetComponent(typeof(GUITexture))).color.a) - (1.5f * Time.deltaTime));
                    Color helpC = ((GUITexture)GameObject.Find("chooseBlack").GetComponent(typeof(GUITexture))).color;
                    helpC.a = help;
                    ((GUITexture)GameObject.Find("chooseBlack").GetComponent(typeof(GUITexture))).color = helpC;
                }
            } else {
                // Once the panel has fully faded, the promotion state resets. If the engine was
                // held for this promotion, twoPlayers returns to false, so DoEngineMovements runs
                // again from the next frame.
                if ((C0.c0_sidemoves == -1 && GameObject.Find("chooseWhite").GetComponent<GUITexture>().color.a <= 0) || (C0.c0_sidemoves == 1 && GameObject.Find("chooseBlack").GetComponent<GUITexture>().color.a <= 0)) {
                    fadesChoice = false;
                    showChoice = false;
                    if (twoPlayersHoldedPiecePromoted) {
                        twoPlayers = false;
                        twoPlayersHoldedPiecePromoted = false;
                    }
                    hideChoice = false;
                }
            }
        }
        // Hover tracking and undo/redo/new game run every frame, before this frame's selection
        // input.
        MouseMovement();
        RollBackAction();
        // End of the first-frame setup. Pieces are built from C0's position, the prototypes are
        // hidden, the counts are taken, and each history string starts with its starting count as
        // its only digit. DragDetect runs only from the second frame on.
        if (FirstStart) {
            position2board();
            HideBlankPieces();
            GetListOfPieces();
            maxPawnsW = "8";
            maxPawnsB = "8";
            maxKnightsW = "2";
            maxKnightsB = "2";
            maxRooksW = "2";
            maxRooksB = "2";
            maxBishopsW = "2";
            maxBishopsB = "2";
            maxQueensW = "1";
            maxQueensB = "1";
            ((setDead)((options)OS.GetComponent(typeof(options))).DP.GetComponent(typeof(setDead))).setPositions(1);
            FirstStart = false;
            ((options)OS.GetComponent(typeof(options))).LoadSettings();
        } else {
            if (!pause) {
                DragDetect();
            }
        }
        // Starts this frame's clock step.
        timeCheck();
        // In mode 0 with the gyro allowed, the pivot turns about x by the negated unbiased
        // rotation rate each frame.
        if (GameOMode == 0 && !pause && !showChoice && Gyro && allowGyro) {
                GameObject.Find("CameraPivot").transform.Rotate(-Input.gyro.rotationRateUnbiased.x, 0 , 0);
        }


        // Two-finger pinch: deltaMagDiff is how much closer the fingers came this frame. For
        // example, 200 px apart before and 180 px now gives 20, which adds 2 to orthographicSize
        // in mode 2 or to fieldOfView otherwise; spreading the fingers lowers it. Both values are
        // clamped to 0.3–93.9.
        if (!showChoice && !pause) {
            if (Input.touchCount == 2) {
                Touch touchZero = Input.GetTouch (0);
                Touch touchOne = Input.GetTouch (1);
                Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
                Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;
                float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
                float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;
                float deltaMagDiff = prevTouchDeltaMag - touchDeltaMag;
                GameObject maincam;
                maincam = ((Component)GameObject.Find ("CameraPivot").transform.Find ("Main Camera")).gameObject;
                if (GameOMode == 2) {
                    ((Camera)maincam.GetComponent (typeof(Camera))).orthographicSize = ((Camera)maincam.GetComponent (typeof(Camera))).orthographicSize + deltaMagDiff * 0.1f;
                    ((Camera)maincam.GetComponent (typeof(Camera))).orthographicSize = Mathf.Clamp (((Camera)maincam.GetComponent (typeof(Camera))).orthographicSize, 0.3f, 93.9f);
                } else {
                    ((Camera)maincam.GetComponent (typeof(Camera))).fieldOfView = ((Camera)maincam.GetComponent (typeof(Camera))).fieldOfView + deltaMagDiff * 0.1f;
                    ((Camera)maincam.GetComponent (typeof(Camera))).fieldOfView = Mathf.Clamp (((Camera)maincam.GetComponent (typeof(Camera))).fieldOfView, 0.3f, 93.9f);
                }
            } else {
                // One finger orbits only in mode 0 with the gyro off. A full-width drag turns 180
                // degrees, so 540 px on a 1080 px screen gives 90. A full-height drag is 90
                // degrees and is applied only while the result stays between -50 and 50.
                // allowInverse flips the vertical direction.
                if (Input.touchCount == 1) {
                    if (GameOMode == 0 && !allowGyro) {
                        Touch touchZero = Input.GetTouch (0);
                        switch (touchZero.phase) {
                            case TouchPhase.Began:
                                firstPoint = touchZero.position;
                                xAngleAtTouch = xAngle;
                                yAngleAtTouch = yAngle;
                                break;
                            case TouchPhase.Moved:
                                secondPoint = touchZero.position;
                                xAngle = xAngleAtTouch + (secondPoint.x - firstPoint.x) * 180 / Screen.width;
                                if (yAngleAtTouch + (secondPoint.y - firstPoint.y) * 90 / Screen.height < 50 && yAngleAtTouch + (secondPoint.y - firstPoint.y) * 90 / Screen.height > -50)
                                    yAngle = yAngleAtTouch + (secondPoint.y - firstPoint.y) * 90 / Screen.height;
                                if (allowInverse) {
                                    GameObject.Find("CameraPivot").transform.rotation = Quaternion.Euler(-yAngle, xAngle, 0);
                                } else {
                                    GameObject.Find("CameraPivot").transform.rotation = Quaternion.Euler(yAngle, xAngle, 0);
                                }
                                break;
                            case TouchPhase.Ended:
                                firstPoint = touchZero.position;
                                secondPoint = touchZero.position;
                                break;
                          }
                    }
                }
            }
            
        }
        // If OS was switched off by its own controls, optionsMenu follows, so the next Escape
        // closes the pause menu.
        if (optionsMenu) {
            if (!OS.active) {
                optionsMenu = false;
            }
        }
    }

    /// <summary>
    /// Mirrors a square through the board's centre: the file becomes 'a' + ('h' - file), swapping a
    /// with h, and rank r becomes 9 - r. So "b3" becomes "g6", and applying it twice gives the
    /// square back. It is used whenever c0_side &lt; 0 to convert between engine squares and plane
    /// names.
    /// </summary>
    public virtual string Revert_at(string ats) {
        char colLetter = Convert.ToChar(Convert.ToInt32('a') + (Convert.ToInt32('h') - Convert.ToInt32(ats[0])));
        string char2_help = (9 - Convert.ToInt32(ats.Substring(1, 1))).ToString();
        return colLetter + char2_help;
    }

    /// <summary>
    /// Tracks the square under the cursor that the selected piece may move to. It ray-casts and
    /// matches the hit rigidbody's position to one of the 64 planes.
    /// </summary>
    public virtual void MouseMovement() {

        // mouse_at is cleared when animation is off, when nothing is selected, or while C0 is
        // moving a piece. The last test also clears it whenever it differs from drag1_at, so the
        // raycast below rebuilds it each frame.
        if (!drawAnim || drag1_at.Length == 0 || C0.c0_moving || (mouse_at.Length > 0 && drag1_at != mouse_at)) {
            mouse_at = String.Empty;
        }
        if (drag1_at.Length > 0 && !C0.c0_moving) {
            RaycastHit foundGO;
            foundGO = new RaycastHit();
            if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out foundGO, (float)1000)) {
                if (foundGO.rigidbody != null) {
                    string at = String.Empty;
                    for (int h = 0; h < 8; h++) {
                        for (int ro = 8; ro > 0; ro--) {
                            string help;
                            // Planes are found by name and compared by position, and the last
                            // matching plane wins. With c0_side < 0 the plane name is turned back
                            // into an engine square.
                            help = "plane_" + Convert.ToChar(Convert.ToInt32('a') + h) + ro.ToString();
                            GameObject foundP = GameObject.Find(help);
                            if (foundP != null && foundP.transform.position == foundGO.rigidbody.position) {
                                at = help.Substring(6, 2);
                            }
                        }
                    }
                    if (at.Length > 0) {
                        if (C0.c0_side < 0) {
                            at = Revert_at(at);
                        }
                        // Only a square that C0 allows as a target becomes mouse_at.
                        if (mouse_at.Length == 0 || at != mouse_at) {
                            if (C0.c0_D_can_be_moved(drag1_at, at)) {
                                mouse_at = at;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// This switches off the lights of the chosen piece's plane and of its targets.
    /// </summary>
    public virtual void lightsOff() {
        // Does nothing when no piece is selected. Otherwise every lit target plane loses both its
        // attack and move lights, and then the piece's own light goes off.
        if (lastObjLight != null) {
            if (lastPlaceLight.Count != 0) {
                for (int m = 0; m <= lastPlaceLight.Count - 1; m++) {
                    lastPlaceLight[m].transform.Find("AttackLight").gameObject.GetComponent<Light>().enabled = false;
                    lastPlaceLight[m].transform.Find("MoveLight").gameObject.GetComponent<Light>().enabled = false;
                    lastPlaceLight[m].transform.Find("LightKeeper").gameObject.GetComponent<Renderer>().enabled = false;
                }
                lastPlaceLight.Clear();
            }
            lastObjLight.transform.Find("DynamicLight").gameObject.GetComponent<Light>().enabled = false;
            lastObjLight.transform.Find("LightKeeper").gameObject.GetComponent<Renderer>().enabled = false;
            lastObjLight = null;
        }
    }

    /// <summary>
    /// A press on the board chooses a piece of the side to move, or moves the chosen piece to a
    /// legal target; a release on another legal target moves it as well (a drag). A pawn reaching
    /// the last rank opens the promotion panel instead, and OnGUI makes the move.
    /// </summary>
    public virtual void DragDetect() {
        // No input is taken while the promotion panel is open, after game over, while C0 is moving
        // or a move animates, or against the computer on its turn.
        if (showChoice || gameover || C0.c0_moving || move_animator > 0 || (!twoPlayers && C0.c0_sidemoves != C0.c0_side)) {
            return;
        }
        // Only frames with a left-button press or release go further.
        bool press = Input.GetMouseButtonDown(0);
        if (!press && !Input.GetMouseButtonUp(0)) {
            return;
        }
        string at = String.Empty;
        RaycastHit foundGO;
        // Only a hit on a plane gives a square. A hit on anything else, or no hit, leaves at
        // empty.
        if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out foundGO, 1000) && foundGO.rigidbody != null && foundGO.rigidbody.name.StartsWith("plane_")) {
            // Planes are named by screen position and pieces by engine square.
            at = foundGO.rigidbody.name.Substring(6, 2);
            if (C0.c0_side < 0) {
                at = Revert_at(at);
            }
        }
        // mover is the side to move, taken from the sign of c0_sidemoves. A move needs a
        // selection, a different legal target, and a selected piece of the side to move.
        string mover = C0.c0_sidemoves > 0 ? "w" : "b";
        bool move = drag1_at.Length > 0 && at.Length > 0 && at != drag1_at && C0.c0_D_what_at(drag1_at).StartsWith(mover) && C0.c0_D_can_be_moved(drag1_at, at);
        // A release that is not a legal move changes nothing, so a tap keeps its selection. A
        // press on e2 selects it, releasing on e2 returns here, and a later press on e4 makes the
        // move.
        if (!press && !move) {
            return;
        }
        // Any press or move first clears the previous selection's lights.
        lightsOff();
        if (move) {
            if (C0.c0_D_what_at(drag1_at).Substring(1, 1) == "p" && (at.Substring(1, 1) == "8" || at.Substring(1, 1) == "1")) {
                // drag1_at is kept for the panel's choice. Against the computer the engine is held
                // until the panel has faded.
                showChoice = true;
                showChoiceAT = at;
                if (!twoPlayers) {
                    twoPlayers = true;
                    twoPlayersHoldedPiecePromoted = true;
                }
            } else {
                // An ordinary move is handed to C0 and the side flips here. DoPieceMovements then
                // animates it from c0_moves2do.
                C0.c0_move_to(drag1_at, at);
                C0.c0_sidemoves = -C0.c0_sidemoves;
                drag1_at = String.Empty;
            }
        } else {
            // A press that is not a move drops the selection. It selects the pressed square only
            // if that square holds a piece of the side to move; the piece is then lit and
            // findLights lights its targets.
            drag1_at = String.Empty;
            if (at.Length > 0 && C0.c0_D_what_at(at).StartsWith(mover)) {
                drag1_at = at;
                lastObjLight = foundGO.rigidbody.gameObject;
                lastObjLight.transform.Find("DynamicLight").gameObject.GetComponent<Light>().enabled = true;
                lastObjLight.transform.Find("LightKeeper").gameObject.GetComponent<Renderer>().enabled = true;
                findLights();
            }
        }
    }

    /// <summary>
    /// For each of the 64 squares that C0 lets drag1_at move to, lights the target plane and adds
    /// it to lastPlaceLight for lightsOff. AttackLight marks a square with a piece object on it, or
    /// the en passant case: the selected piece is a pawn, c0_lastmovepawn is nonzero, and the last
    /// move ended beside it on its own rank. A pawn on e5 after d7d5 gets AttackLight on d6. Other
    /// targets get MoveLight.
    /// </summary>
    public virtual void findLights() {
        string colLetter = String.Empty;
        if (drag1_at != String.Empty) {
            for (int col = 0; col <= 7; col++) {
                switch (col) {
                    case 0:
                        colLetter = "a";
                        break;
                    case 1:
                        colLetter = "b";
                        break;
                    case 2:
                        colLetter = "c";
                        break;
                    case 3:
                        colLetter = "d";
                        break;
                    case 4:
                        colLetter = "e";
                        break;
                    case 5:
                        colLetter = "f";
                        break;
                    case 6:
                        colLetter = "g";
                        break;
                    case 7:
                        colLetter = "h";
                        break;
                }
                for (int row = 1; row <= 8; row++) {
                    if (C0.c0_D_can_be_moved(drag1_at, colLetter + row)) {
                        // piece_ objects are named by engine square and plane_ objects by screen
                        // position, so only the plane names are mirrored when c0_side < 0.
                        if (C0.c0_side < 0) {
                            if (GameObject.Find("piece_" + colLetter + row) != null || (((pieceDie)GameObject.Find("piece_" + drag1_at).GetComponent(typeof(pieceDie))).figureType == "pawn" && C0.c0_lastmovepawn != 0 && C0.c0_D_last_move_was().Substring(2, 2) == colLetter + drag1_at.Substring(1, 1))) {
                                ((Light)((Component)GameObject.Find("plane_" + Revert_at(colLetter + row)).transform.Find("AttackLight")).gameObject.GetComponent(typeof(Light))).enabled = true;
                            }else {
                                ((Light)((Component)GameObject.Find("plane_" + Revert_at(colLetter + row)).transform.Find("MoveLight")).gameObject.GetComponent(typeof(Light))).enabled = true;
                            }
                            ((Renderer)((Component)GameObject.Find("plane_" + Revert_at(colLetter + row)).transform.Find("LightKeeper")).gameObject.GetComponent(typeof(Renderer))).enabled = true;
                            lastPlaceLight.Add(GameObject.Find("plane_" + Revert_at(colLetter + row)));
                        }else {
                            if (GameObject.Find("piece_" + colLetter + row) != null || (((pieceDie)GameObject.Find("piece_" + drag1_at).GetComponent(typeof(pieceDie))).figureType == "pawn" && C0.c0_lastmovepawn != 0 && C0.c0_D_last_move_was().Substring(2, 2) == colLetter + drag1_at.Substring(1, 1))) {
                                ((Light)((Component)GameObject.Find("plane_" + colLetter + row).transform.Find("AttackLight")).gameObject.GetComponent(typeof(Light))).enabled = true;
                            }else {
                                ((Light)((Component)GameObject.Find("plane_" + colLetter + row).transform.Find("MoveLight")).gameObject.GetComponent(typeof(Light))).enabled = true;
                            }
                            ((Renderer)((Component)GameObject.Find("plane_" + colLetter + row).transform.Find("LightKeeper")).gameObject.GetComponent(typeof(Renderer))).enabled = true;
                            lastPlaceLight.Add(GameObject.Find("plane_" + colLetter + row));
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Clones plane_a8 into the 62 missing squares, stepping a seventh of the way from plane_a8 to
    /// plane_h1 per file and per rank. The x step is taken per file and the z step per rank down
    /// from 8, while the y step is scaled by the straight-line distance in squares. plane_c6 is col
    /// 2, two ranks down, so it gets x*2, z*2 and y*√8 ≈ 2.83y. Update calls this once, before
    /// planes are looked up.
    /// </summary>
    public virtual void PlanesOnBoard() {
        GameObject copyplane = null;
        GameObject firstPlane = GameObject.Find("plane_a8");
        GameObject lastPlane = GameObject.Find("plane_h1");
        float x = (lastPlane.transform.position.x - firstPlane.transform.position.x) / 7;
        float y = (lastPlane.transform.position.y - firstPlane.transform.position.y) / 7;
        float z = (lastPlane.transform.position.z - firstPlane.transform.position.z) / 7;
        int col, ro;
        string help;
        for (col = 0; col < 8; col++){
            for (ro = 8; ro > 0; ro--){
                help = "plane_" + Convert.ToChar(Convert.ToInt32('a') + col) + ro.ToString();
                if (help != "plane_a8" && help != "plane_h1"){
                    copyplane = (GameObject)UnityEngine.Object.Instantiate(firstPlane, firstPlane.transform.position + new Vector3(x * col, y * Mathf.Sqrt(Mathf.Pow(col, 2) + Mathf.Pow(8 - ro, 2)), z * (8 - ro)),firstPlane.transform.rotation);
                    copyplane.name = help;
                }
            }
        }
    }

    /// <summary>
    /// Moves each prototype model in chessboard_min2 from the square it was laid out on to the h1
    /// position, which PiecePosition measures back from. It then assigns the pawn, knight, queen,
    /// rook and bishop prototypes to setDead's fields. Each call shifts the prototypes again, so
    /// Update runs it once.
    /// </summary>
    public virtual void TransformVisualAllToH1() {
        TransformVisualPieceToH1("bishop", "f1");
        TransformVisualPieceToH1("queen", "d1");
        TransformVisualPieceToH1("king", "e1");
        TransformVisualPieceToH1("knight", "g1");
        TransformVisualPieceToH1("oponents_knight", "g3");
        TransformVisualPieceToH1("pawn", "h2");
        ((setDead)((options)OS.GetComponent(typeof(options))).DP.GetComponent(typeof(setDead))).p = GameObject.Find("chessboard_min2/pawn");
        ((setDead)((options)OS.GetComponent(typeof(options))).DP.GetComponent(typeof(setDead))).n = GameObject.Find("chessboard_min2/knight");
        ((setDead)((options)OS.GetComponent(typeof(options))).DP.GetComponent(typeof(setDead))).q = GameObject.Find("chessboard_min2/queen");
        ((setDead)((options)OS.GetComponent(typeof(options))).DP.GetComponent(typeof(setDead))).r = GameObject.Find("chessboard_min2/rook");
        ((setDead)((options)OS.GetComponent(typeof(options))).DP.GetComponent(typeof(setDead))).b = GameObject.Find("chessboard_min2/bishop");
    }

    /// <summary>
    /// The step vectors are a seventh of the span between black_rook_scaled_a8 and
    /// white_rook_scaled_h1. A prototype at "g1" has col1 6 and ro1 1, so it moves one file step in
    /// x, one step in y and none in z; one at "h2" moves one rank step in z and one in y. Names
    /// containing "Particle" are looked up as given.
    /// </summary>
    public virtual void TransformVisualPieceToH1(string piecetype, string piece_from) {
        GameObject piece_pref = GameObject.Find((piecetype.IndexOf("Particle") < 0 ? "chessboard_min2/" + piecetype : piecetype));
        GameObject firstPiece = GameObject.Find("black_rook_scaled_a8");
        GameObject lastPiece = GameObject.Find("white_rook_scaled_h1");
        float x = (lastPiece.transform.position.x - firstPiece.transform.position.x) / 7;
        float y = (lastPiece.transform.position.y - firstPiece.transform.position.y) / 7;
        float z = (lastPiece.transform.position.z - firstPiece.transform.position.z) / 7;
        int col1 = Convert.ToInt32(piece_from[0]) - Convert.ToInt32('a');
        int ro1 = Convert.ToInt32(piece_from.Substring(1, 1));
        piece_pref.transform.position = piece_pref.transform.position + new Vector3(x * (7 - col1), y * Mathf.Sqrt(Mathf.Pow(7 - col1, 2) + Mathf.Pow(ro1 - 1, 2)), z * (ro1 - 1));
    }

    /// <summary>
    /// Hides the two reference rooks and the prototypes, so only the clones from CreatePiece show.
    /// CreatePiece sets the renderer flags on each clone itself.
    /// </summary>
    public virtual void HideBlankPieces() {
        ((Renderer)GameObject.Find("black_rook_scaled_a8").GetComponent(typeof(Renderer))).enabled = false;
        ((Renderer)GameObject.Find("white_rook_scaled_h1").GetComponent(typeof(Renderer))).enabled = false;
        ((Renderer)GameObject.Find("chessboard_min2/pawn").GetComponent(typeof(Renderer))).enabled = false;
        ((Renderer)GameObject.Find("chessboard_min2/knight").GetComponent(typeof(Renderer))).enabled = false;
        ((Renderer)GameObject.Find("chessboard_min2/oponents_knight").GetComponent(typeof(Renderer))).enabled = false;
        ((Renderer)GameObject.Find("chessboard_min2/bishop").GetComponent(typeof(Renderer))).enabled = false;
        ((Renderer)GameObject.Find("chessboard_min2/rook").GetComponent(typeof(Renderer))).enabled = false;
        ((Renderer)GameObject.Find("chessboard_min2/queen").GetComponent(typeof(Renderer))).enabled = false;
        ((Renderer)GameObject.Find("chessboard_min2/king").GetComponent(typeof(Renderer))).enabled = false;
    }

    /// <summary>
    /// Clones the prototype for piecetype to PiecePosition(piece_at) and names it piece_ plus the
    /// engine square, the name that DoPieceMovements, findLights and RollBackAction look up. The 3D
    /// material comes from the reference rook of that colour, and black pieces also get
    /// type-specific 2D sprites. Colours come from RGBModelR/G/B for white or RGBModelRB/GB/BB for
    /// black, each 0–255 (default 255) divided by 255, so 128 gives about 0.502.
    /// </summary>
    public virtual void CreatePiece(string piece_color, string piecetype, string piece_at) {
        GameObject copypiece = null;
        GameObject piece_pref = GameObject.Find("chessboard_min2/" + piecetype);
        Vector3 xyz = PiecePosition(piecetype, piece_at);
        copypiece = (GameObject)UnityEngine.Object.Instantiate(piece_pref, xyz, piece_pref.transform.rotation);
        copypiece.name = "piece_" + piece_at;
        ((Renderer)copypiece.GetComponent (typeof(Renderer))).material = ((Renderer)GameObject.Find((piece_color == "b" ? "black_rook_scaled_a8" : "white_rook_scaled_h1")).GetComponent (typeof(Renderer))).material;
        if (piece_color == "b") {
            if (piecetype == "pawn") {
                ((Renderer)((Component)copypiece.transform.Find ("model2D")).GetComponent (typeof(Renderer))).material = PawnB;
            } else if (piecetype == "bishop") {
                ((Renderer)((Component)copypiece.transform.Find ("model2D")).GetComponent (typeof(Renderer))).material = BishopB;
            } else if (piecetype == "rook") {
                ((Renderer)((Component)copypiece.transform.Find ("model2D")).GetComponent (typeof(Renderer))).material = RookB;
            } else if (piecetype == "queen") {
                ((Renderer)((Component)copypiece.transform.Find ("model2D")).GetComponent (typeof(Renderer))).material = QueenB;
            } else if (piecetype == "king") {
                ((Renderer)((Component)copypiece.transform.Find ("model2D")).GetComponent (typeof(Renderer))).material = KingB;
            } else if (piecetype == "knight") {
                ((Renderer)((Component)copypiece.transform.Find ("model2D")).GetComponent (typeof(Renderer))).material = KnightB;
            }
            ((Renderer)((Component)copypiece.transform.Find ("model2D")).GetComponent (typeof(Renderer))).material.color = new Color (PlayerPrefs.GetInt ("RGBModelRB", 255) / 255f, PlayerPrefs.GetInt ("RGBModelGB", 255) / 255f, PlayerPrefs.GetInt ("RGBModelBB", 255) / 255f, 1);
            ((Renderer)copypiece.GetComponent (typeof(Renderer))).material.color = new Color (PlayerPrefs.GetInt ("RGBModelRB", 255) / 255f, PlayerPrefs.GetInt ("RGBModelGB", 255) / 255f, PlayerPrefs.GetInt ("RGBModelBB", 255) / 255f, 1);
        } else {
            ((Renderer)((Component)copypiece.transform.Find ("model2D")).GetComponent (typeof(Renderer))).material.color = new Color (PlayerPrefs.GetInt ("RGBModelR", 255) / 255f, PlayerPrefs.GetInt ("RGBModelG", 255) / 255f, PlayerPrefs.GetInt ("RGBModelB", 255) / 255f, 1);
            ((Renderer)copypiece.GetComponent (typeof(Renderer))).material.color = new Color (PlayerPrefs.GetInt ("RGBModelR", 255) / 255f, PlayerPrefs.GetInt ("RGBModelG", 255) / 255f, PlayerPrefs.GetInt ("RGBModelB", 255) / 255f, 1);
        }
        // The colour opposite c0_side gets its 2D model turned.
        if ((C0.c0_side < 0 && piece_color == "w") || (C0.c0_side > 0 && piece_color == "b")) {
            copypiece.transform.Find ("model2D").transform.rotation = new Quaternion (90, copypiece.transform.Find ("model2D").transform.rotation.y, copypiece.transform.Find ("model2D").transform.rotation.z, copypiece.transform.Find ("model2D").transform.rotation.w);
            if (piecetype == "oponents_knight" && C0.c0_side < 0) {
                ((Renderer)((Component)copypiece.transform.Find ("model2D")).GetComponent (typeof(Renderer))).material = KnightW;
                if (C0.c0_side > 0) {
                    ((Renderer)((Component)copypiece.transform.Find ("model2D")).GetComponent (typeof(Renderer))).material.color = new Color (PlayerPrefs.GetInt ("RGBModelRB", 255) / 255f, PlayerPrefs.GetInt ("RGBModelGB", 255) / 255f, PlayerPrefs.GetInt ("RGBModelBB", 255) / 255f, 1);
                    ((Renderer)copypiece.GetComponent (typeof(Renderer))).material.color = new Color (PlayerPrefs.GetInt ("RGBModelRB", 255) / 255f, PlayerPrefs.GetInt ("RGBModelGB", 255) / 255f, PlayerPrefs.GetInt ("RGBModelBB", 255) / 255f, 1);
                }else{
                    ((Renderer)((Component)copypiece.transform.Find ("model2D")).GetComponent (typeof(Renderer))).material.color = new Color (PlayerPrefs.GetInt ("RGBModelR", 255) / 255f, PlayerPrefs.GetInt ("RGBModelG", 255) / 255f, PlayerPrefs.GetInt ("RGBModelB", 255) / 255f, 1);
                    ((Renderer)copypiece.GetComponent (typeof(Renderer))).material.color = new Color (PlayerPrefs.GetInt ("RGBModelR", 255) / 255f, PlayerPrefs.GetInt ("RGBModelG", 255) / 255f, PlayerPrefs.GetInt ("RGBModelB", 255) / 255f, 1);
                }
            }
        }
        ((pieceDie)copypiece.GetComponent (typeof(pieceDie))).ColorWhite = (piece_color == "w" ? true : false);
        ((pieceDie)copypiece.GetComponent (typeof(pieceDie))).figureType = piecetype;
        // GameOMode 2 shows only the flat model2D; any other mode shows only the 3D model.
        if (GameOMode == 2) {
            ((Renderer)copypiece.GetComponent (typeof(Renderer))).enabled = false;
            ((Renderer)((Component)copypiece.transform.Find ("model2D")).GetComponent (typeof(Renderer))).enabled = true;
        } else {
            ((Renderer)((Component)copypiece.transform.Find ("model2D")).GetComponent (typeof(Renderer))).enabled = false;
            ((Renderer)copypiece.GetComponent (typeof(Renderer))).enabled = true;
        }
    }

    /// <summary>
    /// Mirrors the square when c0_side &lt; 0, then offsets back from the prototype's h1 position:
    /// file steps are scaled by 0.96, rank steps by 1.04, and y by 0.6 times the distance. a8 with
    /// c0_side &gt; 0 gives helpX 6.72 and helpY 7.28, so the offset is -6.72x, -7.28z and about
    /// -5.94y. h1 gives no offset.
    /// </summary>
    public virtual Vector3 PiecePosition(string piecetype, string piece_at) {
        GameObject firstPiece = GameObject.Find("black_rook_scaled_a8");
        GameObject lastPiece = GameObject.Find("white_rook_scaled_h1");
        float x = (lastPiece.transform.position.x - firstPiece.transform.position.x) / 7;
        float y = (lastPiece.transform.position.y - firstPiece.transform.position.y) / 7;
        float z = (lastPiece.transform.position.z - firstPiece.transform.position.z) / 7;
        GameObject piece_pref = GameObject.Find((piecetype.IndexOf("Particle") < 0 ? "chessboard_min2/" + piecetype : piecetype));
        int col1 = Convert.ToInt32(piece_at[0]) - Convert.ToInt32('a');
        int ro1 = Convert.ToInt32(piece_at.Substring(1, 1));
        if (C0.c0_side < 0) {
            col1 = 7 - col1;
            ro1 = 9 - ro1;
        }
        float helpX = ((7 - col1) * 0.96f);
        float helpY = ((ro1 - 1) * 1.04f);
        return piece_pref.transform.position + new Vector3(-x * helpX, -y * 0.6f * Mathf.Sqrt(Mathf.Pow(helpX, 2) + Mathf.Pow(helpY, 2)), -z * helpY);
    }

    /// <summary>
    /// Reads C0.c0_position as 5-character records: colour, piece letter and a two-character
    /// square, with the fifth character skipped. Each record becomes one piece object.
    /// </summary>
    public virtual void position2board() {
        string bs = C0.c0_position;
        for (int i = 0; bs.Length > i; i += 5) {
            string c1 = bs.Substring(i, 1);
            string f1 = bs.Substring(i + 1, 1);
            string p = bs.Substring(i + 2, 2);
            CreatePiece(c1, piecelongtype(f1, c1), p);
        }
    }

    /// <summary>
    /// Maps a piece letter to a prototype name. Knights of the player's colour (white when c0_side
    /// &gt; 0, black when c0_side &lt; 0) use knight, and the other side's knights use
    /// oponents_knight. An unknown letter gives an empty string.
    /// </summary>
    public virtual string piecelongtype(string figure1, string color1) {
        string result = String.Empty;
        if (figure1 == "p") {
            result = "pawn";
        } else if (figure1 == "N") {
            result = ((color1 == "w" && C0.c0_side > 0) || (color1 == "b" && C0.c0_side < 0) ? "knight" : "oponents_knight");
        } else if (figure1 == "B") {
            result = "bishop";
        } else if (figure1 == "R") {
            result = "rook";
        } else if (figure1 == "Q") {
            result = "queen";
        } else if (figure1 == "K") {
            result = "king";
        }
        return result;
    }

    /// <summary>
    /// Animates the first record of C0.c0_moves2do, one step per frame. A record is four characters
    /// (from, to), or seven when the fifth is "[", with the move type after it. "QRBN" types are
    /// promotions, and "0" makes a rook arc like a knight. On the frame move_animator reaches 0,
    /// the piece is renamed to its target, the history strings grow by one digit and the record is
    /// removed.
    /// </summary>
    public virtual void DoPieceMovements() {
        ((GUIText)GameObject.Find("Thinking").GetComponent(typeof(GUIText))).enabled = false;
        if (drag1_animator > 0) {
            drag1_animator--;
        }
        if (C0.c0_moves2do.Length > 0) {
            if (move_animator > 0) {
                string at2 = C0.c0_moves2do.Substring(0, 2);
                string at22 = C0.c0_moves2do.Substring(2, 2);
                string movetype = (C0.c0_moves2do.Length > 4 && C0.c0_moves2do.Substring(4, 1) == "[" ? C0.c0_moves2do.Substring(5, 1) : " ");
                GameObject movepieceGO = null;
                movepieceGO = GameObject.Find("piece_" + at2);
                // For a promotion the target already holds the new piece in C0, so the moving
                // object is animated as a pawn.
                string figure2 = "QRBN".IndexOf(movetype) < 0 ? C0.c0_D_what_at(at22).Substring(1, 1) : "p";
                string color2 = C0.c0_D_what_at(at22).Substring(0, 1);
                string movepiecetype = piecelongtype(figure2, color2);
                Vector3 v1 = PiecePosition(movepiecetype, at2);
                Vector3 v2 = PiecePosition(movepiecetype, at22);
                // Linear path in ten steps: a move_animator of 10 puts the piece 1/10 of the way,
                // and 1 puts it on the target.
                movepieceGO.transform.position = v1 + (v2 - v1) / 10f * ((10 + 1) - move_animator);
                GameObject foundGO;
                // Knights and "0" rook moves arc: the lift is (m - (5 - min(m, 5)) + 3) × 0.2. So
                // m = 10 adds 2.6, m = 5 adds 1.6, m = 3 adds 0.8 and m = 1 adds 0, landing flat.
                if (movepiecetype.IndexOf("knight") >= 0 || (movetype == "0" && movepiecetype == "rook")) {
                    float y = movepieceGO.transform.position.y + ((((move_animator - (5 - System.Math.Min(move_animator, 5))) + 3)) * 0.2f);
                    movepieceGO.transform.position = new Vector3(movepieceGO.transform.position.x, y, movepieceGO.transform.position.z);
                }
                // The clocks pause while a piece is animating, and completion switches them back
                // on.
                canTimeSet = false;
                move_animator--;
                // The capture happens when three steps remain, or at once without animation. With
                // no object on the target, a pawn that changed file takes en passant: a move from
                // e5 to d6 marks piece_d5.
                if (!drawAnim || move_animator == 3) {
                    foundGO = null;
                    foundGO = GameObject.Find("piece_" + at22);
                    if (foundGO == null) {
                        if (movepiecetype == "pawn" && at2.Substring(0, 1) != at22.Substring(0, 1)) {
                            foundGO = GameObject.Find("piece_" + at22.Substring(0, 1) + at2.Substring(1, 1));
                            if (foundGO != null) {
                                ((pieceDie)foundGO.GetComponent(typeof(pieceDie))).DIE = true;
                            }
                        }
                    } else {
                        ((pieceDie)foundGO.GetComponent(typeof(pieceDie))).DIE = true;
                    }
                }
                // Completion. lastToRead moves forward before the history update, so each string
                // keeps its first lastToRead digits and appends a new last digit built from the
                // digit before it. Any redo entries beyond that point are cut off.
                if (move_animator == 0) {
                    fades = false;
                    lastToRead++;
                    canTimeSet = true;
                    ((UnityEngine.Object)movepieceGO).name = "piece_" + at22;
                    C0.c0_setRemembered();
                    if ("QRBN".IndexOf(movetype) >= 0) {
                        // c0_sidemoves has already flipped, so a negative value means white
                        // promoted. With lastToRead now 5 and maxPawnsW "88888", the white pawn
                        // string becomes "888887" and a queen promotion turns "11111" into
                        // "111112". All the other strings repeat their last digit.
                        if (C0.c0_sidemoves < 0) {
                            maxPawnsW = maxPawnsW.Substring(0, lastToRead) + (Convert.ToInt32(maxPawnsW.Substring(lastToRead - 1, 1)) - 1).ToString();
                            if (movetype == "Q") {
                                maxQueensW = maxQueensW.Substring(0, lastToRead) + (Convert.ToInt32(maxQueensW.Substring(lastToRead - 1, 1)) + 1).ToString();
                                maxKnightsW = maxKnightsW.Substring(0, lastToRead) + maxKnightsW.Substring(lastToRead - 1, 1);
                                maxRooksW = maxRooksW.Substring(0, lastToRead) + maxRooksW.Substring(lastToRead - 1, 1);
                                maxBishopsW = maxBishopsW.Substring(0, lastToRead) + maxBishopsW.Substring(lastToRead - 1, 1);
                            } else if (movetype == "N") {
                                maxKnightsW = maxKnightsW.Substring(0, lastToRead) + (Convert.ToInt32(maxKnightsW.Substring(lastToRead - 1, 1)) + 1).ToString();
                                maxQueensW = maxQueensW.Substring(0, lastToRead) + maxQueensW.Substring(lastToRead - 1, 1);
                                maxRooksW = maxRooksW.Substring(0, lastToRead) + maxRooksW.Substring(lastToRead - 1, 1);
                                maxBishopsW = maxBishopsW.Substring(0, lastToRead) + maxBishopsW.Substring(lastToRead - 1, 1);
                            } else if (movetype == "R") {
                                maxRooksW = maxRooksW.Substring(0, lastToRead) + (Convert.ToInt32(maxRooksW.Substring(lastToRead - 1, 1)) + 1).ToString();
                                maxQueensW = maxQueensW.Substring(0, lastToRead) + maxQueensW.Substring(lastToRead - 1, 1);
                                maxBishopsW = maxBishopsW.Substring(0, lastToRead) + maxBishopsW.Substring(lastToRead - 1, 1);
                                maxKnightsW = maxKnightsW.Substring(0, lastToRead) + maxKnightsW.Substring(lastToRead - 1, 1);
                            } else if (movetype == "B") {
                                maxBishopsW = maxBishopsW.Substring(0, lastToRead) + (Convert.ToInt32(maxBishopsW.Substring(lastToRead - 1, 1)) + 1).ToString();
                                maxQueensW = maxQueensW.Substring(0, lastToRead) + maxQueensW.Substring(lastToRead - 1, 1);
                                maxKnightsW = maxKnightsW.Substring(0, lastToRead) + maxKnightsW.Substring(lastToRead - 1, 1);
                                maxRooksW = maxRooksW.Substring(0, lastToRead) + maxRooksW.Substring(lastToRead - 1, 1);
                            }
                            maxPawnsB = maxPawnsB.Substring(0, lastToRead) + maxPawnsB.Substring(lastToRead - 1, 1);
                            maxKnightsB = maxKnightsB.Substring(0, lastToRead) + maxKnightsB.Substring(lastToRead - 1, 1);
                            maxRooksB = maxRooksB.Substring(0, lastToRead) + maxRooksB.Substring(lastToRead - 1, 1);
                            maxBishopsB = maxBishopsB.Substring(0, lastToRead) + maxBishopsB.Substring(lastToRead - 1, 1);
                            maxQueensB = maxQueensB.Substring(0, lastToRead) + maxQueensB.Substring(lastToRead - 1, 1);
                        } else {
                            maxPawnsB = maxPawnsB.Substring(0, lastToRead) + (Convert.ToInt32(maxPawnsB.Substring(lastToRead - 1, 1)) - 1).ToString();
                            if (movetype == "Q") {
                                maxQueensB = maxQueensB.Substring(0, lastToRead) + (Convert.ToInt32(maxQueensB.Substring(lastToRead - 1, 1)) + 1).ToString();
                                maxKnightsB = maxKnightsB.Substring(0, lastToRead) + maxKnightsB.Substring(lastToRead - 1, 1);
                                maxRooksB = maxRooksB.Substring(0, lastToRead) + maxRooksB.Substring(lastToRead - 1, 1);
                                maxBishopsB = maxBishopsB.Substring(0, lastToRead) + maxBishopsB.Substring(lastToRead - 1, 1);
                            } else if (movetype == "N") {
                                maxKnightsB = maxKnightsB.Substring(0, lastToRead) + (Convert.ToInt32(maxKnightsB.Substring(lastToRead - 1, 1)) + 1).ToString();
                                maxQueensB = maxQueensB.Substring(0, lastToRead) + maxQueensB.Substring(lastToRead - 1, 1);
                                maxRooksB = maxRooksB.Substring(0, lastToRead) + maxRooksB.Substring(lastToRead - 1, 1);
                                maxBishopsB = maxBishopsB.Substring(0, lastToRead) + maxBishopsB.Substring(lastToRead - 1, 1);
                            } else if (movetype == "R") {
                                maxRooksB = maxRooksB.Substring(0, lastToRead) + (Convert.ToInt32(maxRooksB.Substring(lastToRead - 1, 1)) + 1).ToString();
                                maxQueensB = maxQueensB.Substring(0, lastToRead) + maxQueensB.Substring(lastToRead - 1, 1);
                                maxBishopsB = maxBishopsB.Substring(0, lastToRead) + maxBishopsB.Substring(lastToRead - 1, 1);
                                maxKnightsB = maxKnightsB.Substring(0, lastToRead) + maxKnightsB.Substring(lastToRead - 1, 1);
                            } else if (movetype == "B") {
                                maxBishopsB = maxBishopsB.Substring(0, lastToRead) + (Convert.ToInt32(maxBishopsB.Substring(lastToRead - 1, 1)) + 1).ToString();
                                maxQueensB = maxQueensB.Substring(0, lastToRead) + maxQueensB.Substring(lastToRead - 1, 1);
                                maxKnightsB = maxKnightsB.Substring(0, lastToRead) + maxKnightsB.Substring(lastToRead - 1, 1);
                                maxRooksB = maxRooksB.Substring(0, lastToRead) + maxRooksB.Substring(lastToRead - 1, 1);
                            }
                            maxPawnsW = maxPawnsW.Substring(0, lastToRead) + maxPawnsW.Substring(lastToRead - 1, 1);
                            maxKnightsW = maxKnightsW.Substring(0, lastToRead) + maxKnightsW.Substring(lastToRead - 1, 1);
                            maxRooksW = maxRooksW.Substring(0, lastToRead) + maxRooksW.Substring(lastToRead - 1, 1);
                            maxBishopsW = maxBishopsW.Substring(0, lastToRead) + maxBishopsW.Substring(lastToRead - 1, 1);
                            maxQueensW = maxQueensW.Substring(0, lastToRead) + maxQueensW.Substring(lastToRead - 1, 1);
                        }
                        // The pawn object is replaced by a new piece of the promoted type on the
                        // target square.
                        UnityEngine.Object.Destroy(movepieceGO);
                        CreatePiece(color2, piecelongtype(movetype, color2), at22);
                    } else {
                        maxPawnsW = maxPawnsW.Substring(0, lastToRead) + maxPawnsW.Substring(lastToRead - 1, 1);
                        maxPawnsB = maxPawnsB.Substring(0, lastToRead) + maxPawnsB.Substring(lastToRead - 1, 1);
                        maxKnightsW = maxKnightsW.Substring(0, lastToRead) + maxKnightsW.Substring(lastToRead - 1, 1);
                        maxKnightsB = maxKnightsB.Substring(0, lastToRead) + maxKnightsB.Substring(lastToRead - 1, 1);
                        maxRooksW = maxRooksW.Substring(0, lastToRead) + maxRooksW.Substring(lastToRead - 1, 1);
                        maxRooksB = maxRooksB.Substring(0, lastToRead) + maxRooksB.Substring(lastToRead - 1, 1);
                        maxBishopsW = maxBishopsW.Substring(0, lastToRead) + maxBishopsW.Substring(lastToRead - 1, 1);
                        maxBishopsB = maxBishopsB.Substring(0, lastToRead) + maxBishopsB.Substring(lastToRead - 1, 1);
                        maxQueensW = maxQueensW.Substring(0, lastToRead) + maxQueensW.Substring(lastToRead - 1, 1);
                        maxQueensB = maxQueensB.Substring(0, lastToRead) + maxQueensB.Substring(lastToRead - 1, 1);
                        GetListOfPieces();
                        findLastMoveLights();
                        ((setDead)((options)OS.GetComponent(typeof(options))).DP.GetComponent(typeof(setDead))).setPositions(0);
                    }
                    // Drops the record just played, 4 or 7 characters long. An empty queue ends
                    // C0's moving state, which unblocks DragDetect and RollBackAction.
                    C0.c0_moves2do = C0.c0_moves2do.Substring(movetype == " " ? 4 : 7);
                    if (C0.c0_moves2do.Length == 0) {
                        C0.c0_moving = false;
                    }
                    GetListOfPieces();
                    findLastMoveLights();
                    ((setDead)((options)OS.GetComponent(typeof(options))).DP.GetComponent(typeof(setDead))).setPositions(0);
                }
            } else {
                // First frame of a new record: normally 10 steps from GetTimeDelta, or 1 without
                // animation.
                move_animator = (!drawAnim ? 1 : GetTimeDelta(10, 4));
                drag1_animator = 0;
            }
        }
    }

    /// <summary>
    /// Clears message2show first. While the game is running, the engine is idle and fewer than four
    /// animation steps remain, it checks both kings: a check shows "Check+" and fades the Check
    /// overlay, and a mate sets the result and ends the game. With no check, a side to move that
    /// c0_D_is_pate_to_king reports ends the game as a draw with checkmate false, which Update
    /// shows with the Draw overlay.
    /// </summary>
    public virtual void checkMate() {
        float help;
        Color helpC;
        message2show = String.Empty;
        if (!gameover && engineStatus == 0 && move_animator < 4) {
            if (C0.c0_D_is_check_to_king("w") || C0.c0_D_is_check_to_king("b")) {
                message2show = "Check+";
                // A mate on white's king is 0:1 and a mate on black's is 1:0. The checkmate flag
                // then drives the overlay in Update.
                if (C0.c0_D_is_mate_to_king("w")) {
                    message2show = "Checkmate! 0:1";
                    gameover = true;
                    checkmate = true;
                }
                if (C0.c0_D_is_mate_to_king("b")) {
                    message2show = "Checkmate! 1:0";
                    gameover = true;
                    checkmate = true;
                }
                if (!gameover) {
                    if (!fades) {
                        if (((GUITexture)GameObject.Find("Check").GetComponent(typeof(GUITexture))).color.a < 1f) {
                            help = ((((GUITexture)GameObject.Find("Check").GetComponent(typeof(GUITexture))).color.a) + (0.5f * Time.deltaTime));
                            helpC = ((GUITexture)GameObject.Find("Check").GetComponent(typeof(GUITexture))).color;
                            helpC.a = help;
                            ((GUITexture)GameObject.Find("Check").GetComponent(typeof(GUITexture))).color = helpC;
                        } else {
                            fades = true;
                        }
                    }
                    if (fades) {
                        if (((GUITexture)GameObject.Find("Check").GetComponent(typeof(GUITexture))).color.a > 0) {
                            help = ((((GUITexture)GameObject.Find("Check").GetComponent(typeof(GUITexture))).color.a) - (0.5f * Time.deltaTime));
                            helpC = ((GUITexture)GameObject.Find("Check").GetComponent(typeof(GUITexture))).color;
                            helpC.a = help;
                            ((GUITexture)GameObject.Find("Check").GetComponent(typeof(GUITexture))).color = helpC;
                        }
                    }
                }
            }else {
                // && binds before ||, so this reads as (white to move and stalemated) or (black to
                // move and stalemated).
                if (C0.c0_sidemoves > 0 && C0.c0_D_is_pate_to_king("w") || C0.c0_sidemoves < 0 && C0.c0_D_is_pate_to_king("b")) {
                    message2show = "Stalemate, draw 1/2-1/2";
                    gameover = true;
                    checkmate = false;
                }
            }
        }
        // Without a message, the Check overlay is hidden at once instead of fading.
        if (message2show == string.Empty) {
            if (((GUITexture)GameObject.Find("Check").GetComponent(typeof(GUITexture))).color.a > 0) {
                Color helpC2 = ((GUITexture)GameObject.Find("Check").GetComponent(typeof(GUITexture))).color;
                helpC2.a = 0;
                ((GUITexture)GameObject.Find("Check").GetComponent(typeof(GUITexture))).color = helpC2;
            }
        }
    }

    /// <summary>
    /// Against the computer, c0_waitmove is true on the player's turn. When the engine's side is to
    /// move, nothing is queued and the engine is idle, this shows Thinking and sets engineStatus 1.
    /// At status 2 it sends JSSetDeep with the strength and JSRequest with C0's FEN to Script1,
    /// then waits at 3.
    /// </summary>
    public virtual void DoEngineMovements() {
        C0.c0_waitmove = (C0.c0_sidemoves == C0.c0_side);
        checkMate();
        if (!gameover && C0.c0_moves2do.Length == 0 && engineStatus == 0) {
            if (C0.c0_waitmove) {
                message2show = "Your move...";
            }else if (C0.c0_sidemoves != C0.c0_side) {
                // A statusTcp of 21 shows a waiting text and leaves engineStatus at 0, so no
                // request is made.
                if (statusTcp == 21) {
                    message2show = "Oponent's move";
                }else {
                    message2show = "Calculating...";
                    ((GUIText)GameObject.Find("Thinking").GetComponent(typeof(GUIText))).enabled = true;
                    engineStatus = 1;
                }
            }
        }
        if (engineStatus == 2) {
            GameObject.Find("Script1").SendMessage("JSSetDeep", chess_strength.ToString());
            GameObject.Find("Script1").SendMessage("JSRequest", C0.c0_get_FEN());
            engineStatus = 3;
        }
    }

    /// <summary>
    /// Applies a move string: the squares are at indexes 0–1 and 3–4, and for strings longer than
    /// five characters the promotion letter is at index 6; shorter ones promote to a queen. A move
    /// C0 rejects, or an empty answer, still resets engineStatus, so the next DoEngineMovements
    /// asks again.
    /// </summary>
    public virtual void EngineAnswer(string answer) {
        if (answer.Length > 0) {
            C0.c0_become_from_engine = answer.Length <= 5 ? "Q" : answer.Substring(6, 1);
            if (C0.c0_D_can_be_moved(answer.Substring(0, 2), answer.Substring(3, 2))) {
                message2show = "My move is " + answer;
                C0.c0_move_to(answer.Substring(0, 2), answer.Substring(3, 2));
                C0.c0_sidemoves = -C0.c0_sidemoves;
            }
        }
        engineStatus = 0;
    }

    /// <summary>
    /// Applies undo, redo or a new game by rebuilding every piece object from C0's position. The
    /// undo and redo flags are dropped when there is nothing to undo or nothing beyond
    /// c0_moveslistRemembered. An action waits until nothing is queued or animating and it is the
    /// player's turn, a two-player game, or game over.
    /// </summary>
    public virtual void RollBackAction() {
        if (TakeBackFlag && C0.c0_moveslist == String.Empty) {
            TakeBackFlag = false;
        }else if (TakeForwFlag && C0.c0_moveslist == C0.c0_moveslistRemembered) {
            TakeForwFlag = false;
        }else if (TakeForwFlag || TakeBackFlag || NewGameFlag) {
            if (!C0.c0_moving && C0.c0_moves2do.Length == 0 && (C0.c0_sidemoves == C0.c0_side || twoPlayers && C0.c0_sidemoves != C0.c0_side || gameover)) {
                if (drag1_animator == 0 && move_animator == 0) {
                    // Any of the three actions reopens a finished game.
                    if (gameover) {
                        gameover = false;
                        checkmate = false;
                    }
                    int col, ro;
                    string helpName;
                    GameObject foundGO;
                    // Every piece_ object found under the 64 square names is destroyed, and
                    // position2board below creates the new set.
                    for (col = 0; col < 8; col++) {
                        for (ro = 8; ro > 0; ro--) {
                            helpName = "piece_" + Convert.ToChar(Convert.ToInt32('a') + col) + ro.ToString();
                            foundGO = GameObject.Find(helpName);
                            if (foundGO != null) {
                                UnityEngine.Object.Destroy(foundGO);
                            }
                        }
                    }
                    lightsOff();
                    // The overlays are cleared below, so an end of game reached again fades its
                    // overlay in anew.
                    fades = false;
                    Color helpC;
                    // Each action makes the Checkmate, Draw and Check overlays transparent before
                    // changing the position.
                    if (TakeBackFlag) {
                        helpC = ((GUITexture)GameObject.Find("Checkmate").GetComponent(typeof(GUITexture))).color;
                        helpC.a = 0;
                        ((GUITexture)GameObject.Find("Checkmate").GetComponent(typeof(GUITexture))).color = helpC;
                        helpC = ((GUITexture)GameObject.Find("Draw").GetComponent(typeof(GUITexture))).color;
                        helpC.a = 0;
                        ((GUITexture)GameObject.Find("Draw").GetComponent(typeof(GUITexture))).color = helpC;
                        helpC = ((GUITexture)GameObject.Find("Check").GetComponent(typeof(GUITexture))).color;
                        helpC.a = 0;
                        ((GUITexture)GameObject.Find("Check").GetComponent(typeof(GUITexture))).color = helpC;
                        C0.c0_take_back();
                        lastToRead--;
                        // Against the engine, one undo that leaves the engine to move takes back a
                        // second half-move, if there is one, returning the turn to the player.
                        // lastToRead follows each step.
                        if (C0.c0_sidemoves != C0.c0_side && !twoPlayers && C0.c0_moveslist != String.Empty) {
                            C0.c0_take_back();
                            lastToRead--;
                        }
                        TakeBackFlag = false;
                        findLastMoveLights();
                    }
                    if (TakeForwFlag) {
                        helpC = ((GUITexture)GameObject.Find("Checkmate").GetComponent(typeof(GUITexture))).color;
                        helpC.a = 0;
                        ((GUITexture)GameObject.Find("Checkmate").GetComponent(typeof(GUITexture))).color = helpC;
                        helpC = ((GUITexture)GameObject.Find("Draw").GetComponent(typeof(GUITexture))).color;
                        helpC.a = 0;
                        ((GUITexture)GameObject.Find("Draw").GetComponent(typeof(GUITexture))).color = helpC;
                        helpC = ((GUITexture)GameObject.Find("Check").GetComponent(typeof(GUITexture))).color;
                        helpC.a = 0;
                        ((GUITexture)GameObject.Find("Check").GetComponent(typeof(GUITexture))).color = helpC;
                        // Redo mirrors undo: against the computer, when the engine is left to
                        // move, a second half-move is replayed.
                        C0.c0_take_forward();
                        lastToRead++;
                        if (C0.c0_sidemoves != C0.c0_side && !twoPlayers) {
                            C0.c0_take_forward();
                            lastToRead++;
                        }
                        TakeForwFlag = false;
                        findLastMoveLights();
                    }
                    if (NewGameFlag) {
                        // A plain new game restores the starting history digits, white to move,
                        // last-move lights off, and full clocks with a fresh grace period. A
                        // loaded game keeps what Load restored.
                        if (!loaded) {
                            maxPawnsW = "8";
                            maxPawnsB = "8";
                            maxKnightsB = "2";
                            maxKnightsW = "2";
                            maxRooksW = "2";
                            maxRooksB = "2";
                            maxBishopsB = "2";
                            maxBishopsW = "2";
                            maxQueensB = "1";
                            maxQueensW = "1";
                            C0.c0_sidemoves = 1;
                            if (lastMoveFromPlane != null) {
                                Light light;
                                Renderer renderer;
                                light = lastMoveFromPlane.transform.Find("OldNewMoveLight").gameObject.GetComponent<Light>();
                                light.enabled = false;
                                renderer = lastMoveFromPlane.transform.Find("LightKeeper").gameObject.GetComponent<Renderer>();
                                renderer.enabled = false;
                                light = lastMoveToPlane.transform.Find("OldNewMoveLight").gameObject.GetComponent<Light>();
                                light.enabled = false;
                                renderer = lastMoveToPlane.transform.Find("LightKeeper").gameObject.GetComponent<Renderer>();
                                renderer.enabled = false;
                            }
                            if (timeLimit) {
                                timeFirstMove = PlayerPrefs.GetInt("FirstMoveTime", 0);
                                timeMinutesB = PlayerPrefs.GetInt("GameTime", 0);
                                timeMinutesW = PlayerPrefs.GetInt("GameTime", 0);
                                timeSecondsB = 0;
                                timeSecondsW = 0;
                                canTimeSet = false;
                            }
                        }
                        helpC = ((GUITexture)GameObject.Find("Checkmate").GetComponent(typeof(GUITexture))).color;
                        helpC.a = 0;
                        ((GUITexture)GameObject.Find("Checkmate").GetComponent(typeof(GUITexture))).color = helpC;
                        helpC = ((GUITexture)GameObject.Find("Draw").GetComponent(typeof(GUITexture))).color;
                        helpC.a = 0;
                        ((GUITexture)GameObject.Find("Draw").GetComponent(typeof(GUITexture))).color = helpC;
                        helpC = ((GUITexture)GameObject.Find("Check").GetComponent(typeof(GUITexture))).color;
                        helpC.a = 0;
                        ((GUITexture)GameObject.Find("Check").GetComponent(typeof(GUITexture))).color = helpC;
                        // loadedMoves and loadedLastToRead are filled by Load. For a loaded game
                        // this sets the start position and the history index in step.
                        lastToRead = loadedLastToRead;
                        C0.c0_set_start_position(loadedMoves);
                        // The new start is also the end of the redo history, so TakeForwFlag has
                        // nothing to replay.
                        C0.c0_moveslistRemembered = C0.c0_moveslist;
                        // With two players either side may always move. Against the computer,
                        // c0_waitmove is true only when the player's colour is to move.
                        C0.c0_waitmove = false;
                        if (!twoPlayers) {
                            C0.c0_waitmove = C0.c0_side == C0.c0_sidemoves;
                        }else {
                            C0.c0_waitmove = true;
                        }
                    }
                    // Runs for all three actions.
                    position2board();
                    GetListOfPieces();
                    // setPositions gets 0 only for undo or redo in mode 2, and 1 otherwise.
                    if (GameOMode == 2 && !NewGameFlag) {
                        ((setDead)((options)OS.GetComponent(typeof(options))).DP.GetComponent(typeof(setDead))).setPositions(0);
                    }else {
                        ((setDead)((options)OS.GetComponent(typeof(options))).DP.GetComponent(typeof(setDead))).setPositions(1);
                    }
                    NewGameFlag = false;
                    // Clearing loadedMoves and loadedLastToRead after use stops a later New Game
                    // from replaying the loaded list.
                    if (loaded) {
                        loadedMoves = String.Empty;
                        loadedLastToRead = 0;
                        findLastMoveLights();
                        loaded = false;
                        if (rechangeColor) {
                            twoPlayers = false;
                            rechangeColor = false;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns the larger of min_interval and the whole part of deltaTime × min_interval / secs.
    /// The whole part is found by cutting the number's text at "." or ",", so either decimal
    /// separator works. At 60 fps, 0.016 × 10 / 4 = 0.04, whose whole part is 0, so the result is
    /// 10; the result passes 10 only when a frame lasts over 4.4 seconds.
    /// </summary>
    public virtual int GetTimeDelta(int min_interval, int secs) {
        string help = (Time.deltaTime * min_interval / secs).ToString();
        int start_point = help.IndexOf(".");
        if (start_point < 0) {
            start_point = help.IndexOf(",");
        }
        int temp_time = Convert.ToInt32(start_point >= 0 ? help.Substring(0, start_point) : help);
        return Mathf.Max(min_interval, temp_time);
    }

    /// <summary>
    /// Turns spaces into "/" and runs of "-" into their length, trying the longest run first, so
    /// eight dashes become "8" rather than eight "1"s. "r---k--r" becomes "r3k2r".
    /// </summary>
    public virtual string convertFENnormal(string ficsFEN) {
        ficsFEN = ficsFEN.Replace(" ", "/");
        for (int ro = 8; ro > 0; ro--) {
            string helpRo = String.Empty;
            for (int ka = 1; ka <= ro; ka++) {
                helpRo = helpRo + "-";
            }
            ficsFEN = ficsFEN.Replace(helpRo, ro.ToString());
        }
        return ficsFEN;
    }

    /// <summary>
    /// Empty, so quitting does nothing extra here.
    /// </summary>
    public virtual void OnApplicationQuit() {

    }
}
