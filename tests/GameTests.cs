/*
 * Drives the chess scene through the Play harness and checks piece selection, move animation,
 * captures, promotion, check, mate, stalemate, clocks, undo and redo, castling and en passant.
 * Each test starts a fresh game with Play.TwoPlayers, Play.OnePlayer or Play.Start and feeds input
 * as command strings to Play.Do. It reads results back from the board string of Play.Board, the
 * overlay and text lines that Play.Show prints, scene objects found by name, and fields of the
 * Scriptings component on "Script2". The frame counts given as "wait n" are part of each
 * expectation, because whether an animation is asserted mid-way or finished depends on how many
 * frames have run.
 */
using System;
using System.Globalization;
using UnityEngine;
using Xunit;

public class GameTests
{
	/// <summary>
	/// The component is looked up anew on every access rather than cached.
	/// </summary>
	static Scriptings Game { get { return Play.Script<Scriptings>("Script2"); } }

	/// <summary>Plays "e2e4"-style moves, each with Play.Move.</summary>
	static void Moves(string moves)
	{
		// Each token is four characters, source square then target, so "g1f3" becomes
		// Play.Move("g1", "f3"). Tokens must be separated by single spaces: a double space would
		// give an empty token, and Substring would then throw.
		foreach (string m in moves.Split(' ')) Play.Move(m.Substring(0, 2), m.Substring(2, 2));
	}

	/// <summary>Against the computer: a move, then frames until the computer has answered.</summary>
	static void MoveAndReply(string move)
	{
		Play.Move(move.Substring(0, 2), move.Substring(2, 2));
		// Runs at most 60 frames, until White is to move again (c0_sidemoves 1), c0_moves2do is
		// empty and engineStatus is back to 0. The bound stops a stuck engine from hanging the
		// test, and callers then check the move list instead of relying on the loop having ended
		// early.
		for (int i = 0; i < 60 && !(Game.C0.c0_sidemoves == 1 && Game.C0.c0_moves2do.Length == 0 && Game.engineStatus == 0); i++) Play.Do("wait 1");
	}

	static string Click(string square) { return "click " + Play.Square(square); }

	/// <summary>
	/// Each square's plane object holds named child lights, and their Light.enabled flag is read
	/// here. If the path is missing, GameObject.Find returns null and the call throws rather than
	/// returning false.
	/// </summary>
	static bool Lit(string square, string light) { return GameObject.Find("plane_" + square + "/" + light).GetComponent<Light>().enabled; }

	/// <summary>The alpha that "show" prints for an overlay: 0 when hidden, 1 when no alpha is printed.</summary>
	static float Alpha(string overlay)
	{
		foreach (string line in Play.Show().Split('\n'))
			if (line.StartsWith("texture " + overlay + " "))
			{
				int i = line.IndexOf(" alpha ");
				// Seven is the length of " alpha ", and exactly four characters are parsed, so
				// "... alpha 0.45 ..." gives 0.45. The trailing space in the prefix keeps "Check"
				// from matching a "Checkmate" line.
				return i < 0 ? 1 : float.Parse(line.Substring(i + 7, 4), CultureInfo.InvariantCulture);
			}
		return 0;
	}

	/// <summary>The captured-piece icon in the DP panel (shown in the 2D view, set in every view).</summary>
	static string Icon(string place)
	{
		// Reads the texture from the DP panel held by the options component under OS; null means
		// the slot shows no icon yet.
		Texture t = Game.OS.GetComponent<options>().DP.transform.Find(place).GetComponent<GUITexture>().texture;
		return t == null ? null : t.name;
	}

	/// <summary>Frames until the game is over; the messages set on the way.</summary>
	static string FramesUntilGameOver(int max)
	{
		string messages = "";
		for (int i = 0; i < max && !Game.gameover; i++)
		{
			Play.Do("wait 1");
			// Appends one message2show value per frame with a ";" after it, so a test can find a
			// message that appeared at some point even if it changed again later.
			messages += Game.message2show + ";";
		}
		return messages;
	}

	[Fact]
	public void ChosenPieceLightsItsTargetsSlidesAndAnIllegalClickChangesNothing()
	{
		Play.TwoPlayers();
		string start = Play.Board();
		// White is to move, so clicking a black pawn must not select it.
		Play.Do(Click("e7"));
		Assert.False(Lit("e7", "DynamicLight"));
		Play.Do(Click("e2"));
		Assert.True(Lit("e2", "DynamicLight"));
		Assert.True(Lit("e3", "MoveLight") && Lit("e4", "MoveLight"));
		Assert.False(Lit("e5", "MoveLight"));
		// e5 is not among the lit targets, so the click is refused: after 12 frames the board and
		// the side to move are unchanged, and the selection lights are off.
		Play.Do(Click("e5"), "wait 12");
		Assert.Equal(start, Play.Board());
		Assert.Equal(1, Game.C0.c0_sidemoves);
		Assert.False(Lit("e2", "DynamicLight") || Lit("e4", "MoveLight"));

		Play.Do(Click("e2"), Click("e4"), "wait 4");
		float z = GameObject.Find("piece_e2").transform.position.z;
		// After 4 frames the pawn must be mid-slide: its z is at least 0.3 past the e2 plane and
		// at least 0.3 short of the e4 plane.
		Assert.InRange(z, GameObject.Find("plane_e2").transform.position.z + 0.3f, GameObject.Find("plane_e4").transform.position.z - 0.3f);
		Play.Do("wait 8");
		// Eight more frames finish the slide. The board string lists ranks 8 down to 1, with
		// uppercase for White and dots for empty squares.
		Assert.Equal("rnbqkbnr/pppppppp/......../......../....P.../......../PPPP.PPP/RNBQKBNR", Play.Board());
		Assert.True(Lit("e2", "OldNewMoveLight") && Lit("e4", "OldNewMoveLight"));
		Assert.False(Lit("e2", "DynamicLight"));
	}

	[Fact]
	public void CapturedPieceFliesToItsSlotAndItsIconAppears()
	{
		Play.TwoPlayers();
		Play.Move("e2", "e4");
		// A drag ends where the button is released: pressed on d7, dragged over d6 and released on
		// d5, so Black plays d7d5.
		Play.Do("down " + Play.Square("d7"), "drag " + Play.Square("d6"), "up " + Play.Square("d5"), "wait 12");
		Play.Do(Click("e4"));
		Assert.True(Lit("d5", "AttackLight") && Lit("e5", "MoveLight"));
		GameObject victim = GameObject.Find("piece_d5");
		Play.Do(Click("d5"), "wait 40");
		Assert.Equal("rnbqkbnr/ppp.pppp/......../...P..../......../......../PPPP.PPP/RNBQKBNR", Play.Board());
		// The captured object is renamed "Dead", so it is followed through the reference taken
		// before the capture.
		Assert.Equal("Dead", victim.name);
		var slot = GameObject.Find("DiePointB/Place1").GetComponent<deadPoint>();
		Assert.True(slot.holded);
		Assert.Same(victim, slot.killed);
		Assert.True(Vector3.Distance(victim.transform.position, slot.transform.position) <= 0.1f);
		// The captured black pawn's icon goes into place1 of notePlace1, while notePlace0 stays
		// empty.
		Assert.Equal("txBP", Icon("notePlace1/place1"));
		Assert.Null(Icon("notePlace0/place1"));
	}

	[Fact]
	public void ComputerRepliesAtTheChosenStrengthShowingThinkingMeanwhile()
	{
		// The press and release before the game starts set the strength slider; the assertion
		// below expects level 1.
		Play.OnePlayer("down 0.425 0.3", "up 0.425 0.3");
		Play.Do(Click("e2"), Click("e4"));
		int thinkingShown = 0;
		// c0_moveslist holds four characters per move, so length 8 means both e2e4 and the
		// computer's reply are recorded. On each of up to 60 frames, the screen is checked for the
		// Thinking text.
		for (int i = 0; i < 60 && Game.C0.c0_moveslist.Length < 8; i++)
		{
			Play.Do("wait 1");
			if (Play.Show().Contains("text Thinking \"Thinking...\"")) thinkingShown++;
		}
		Play.Do("wait 12");
		Assert.Equal(1, Game.chess_strength);
		Assert.Equal(8, Game.C0.c0_moveslist.Length);
		string replied = Play.Board();
		Assert.NotEqual("rnbqkbnr/pppppppp/......../......../....P.../......../PPPP.PPP/RNBQKBNR", replied);
		Assert.DoesNotContain("Thinking", Play.Show());
		Play.Move("d2", "d4");
		// The player's next move is appended straight after the reply, at offset 8.
		Assert.Equal("d2d4", Game.C0.c0_moveslist.Substring(8, 4));
		Assert.True(thinkingShown > 0);
	}

	/// <summary>
	/// After these eight half-moves a White pawn stands on b7, b8 is empty, and White is to move
	/// with the a8 rook in reach.
	/// </summary>
	const string ToPromotion = "a2a4 b7b5 a4b5 a7a6 b5a6 c8b7 a6b7 b8c6";

	[Fact]
	public void PawnOnTheLastRankOpensThePanelAndTheKnightQuadrantMakesAKnight()
	{
		Play.TwoPlayers();
		Moves(ToPromotion);
		Play.Do(Click("b7"), Click("a8"), "wait 8");
		Assert.True(Game.showChoice);
		Assert.True(Alpha("chooseWhite") >= 0.7f);
		// While the panel is open the move is not yet applied: a8 still holds Black's rook, and b8
		// and c8 are empty.
		Assert.Equal("r..qkbnr", Play.Board().Substring(0, 8));
		// This screen point lies in the panel's knight quadrant.
		Play.Do("click 0.58 0.65", "wait 15");
		Assert.False(Game.showChoice);
		Assert.Equal(0, Alpha("chooseWhite"));
		Assert.Equal("N..qkbnr/..pppppp", Play.Board().Substring(0, 17));
		Assert.Equal("wN", Game.C0.c0_D_what_at("a8"));
		// The promotion completes the half-move, so Black is now to move.
		Assert.Equal(-1, Game.C0.c0_sidemoves);
	}

	[Fact]
	public void PromotionChosenWhileThePanelFadesInLetsTheGameGoOn()
	{
		Play.TwoPlayers();
		Moves(ToPromotion);
		// The choice is clicked in the same batch, before any frame has let the panel fade in.
		Play.Do(Click("b7"), Click("a8"), "click 0.58 0.65", "wait 20");
		Assert.Equal("N..qkbnr/..pppppp", Play.Board().Substring(0, 17));
		Assert.False(Game.showChoice, "the panel stays open (alpha " + Alpha("chooseWhite") + ") and blocks the board");
		Play.Move("c6", "d4");
		// Split('/')[4] is the fifth row from the top, which is rank 4, so Black's knight on d4
		// shows that the board still accepts moves.
		Assert.Equal("...n....", Play.Board().Split('/')[4]);
	}

	[Fact]
	public void PromotionAgainstTheComputerWaitsUntilThePanelHasFaded()
	{
		Play.OnePlayer();
		// Each move waits for the computer's answer, and the expected list pins every reply, so
		// any change to the engine's play at this strength changes this string.
		foreach (string m in "a2a4 a4a5 a1a2 c2c3 a5a6 a6b7".Split(' ')) MoveAndReply(m);
		Assert.Equal("a2a4d7d5a4a5e7e5a1a2b8c6c2c3c8f5a5a6f5b1a6b7b1a2", Game.C0.c0_moveslist);
		Play.Do(Click("b7"), Click("a8"), "wait 8");
		Assert.True(Game.showChoice);
		Assert.True(Alpha("chooseWhite") >= 0.7f);
		Play.Do("click 0.58 0.65");
		for (int i = 0; i < 30 && Game.showChoice; i++)
		{
			// On every frame until the panel is gone, engineStatus must still be 0, so the engine
			// does not start during the fade.
			Assert.Equal(0, Game.engineStatus);
			Play.Do("wait 1");
		}
		Assert.False(Game.showChoice);
		for (int i = 0; i < 30 && Game.engineStatus == 0; i++) Play.Do("wait 1");
		Assert.Equal('N', Play.Board()[0]);
		for (int i = 0; i < 30 && Game.C0.c0_sidemoves != 1; i++) Play.Do("wait 1");
		Assert.StartsWith("a2a4d7d5a4a5e7e5a1a2b8c6c2c3c8f5a5a6f5b1a6b7b1a2b7a8[N]", Game.C0.c0_moveslist);
		// 59 is the 48 characters above, plus "b7a8[N]" (7), plus the computer's 4-character
		// reply.
		Assert.Equal(59, Game.C0.c0_moveslist.Length);
		Assert.False(Game.twoPlayers);
	}

	[Fact]
	public void CheckRaisesTheOverlayAndOnlyAMoveOutOfCheckIsAccepted()
	{
		Play.TwoPlayers();
		Moves("e2e4 f7f5 d1h5");
		float a = Alpha("Check");
		Play.Do("wait 1");
		// The Check overlay is fading in: it is partly visible and brighter on the next frame.
		Assert.InRange(a, 0.01f, 0.99f);
		Assert.True(Alpha("Check") > a);
		string checkedBoard = Play.Board();
		// a7a6 leaves the king in check, so the board must not change.
		Play.Move("a7", "a6");
		Assert.Equal(checkedBoard, Play.Board());
		Play.Move("g7", "g6");
		Assert.Equal("rnbqkbnr/ppppp..p/......p./.....p.Q/....P.../......../PPPP.PPP/RNB.KBNR", Play.Board());
		Assert.False(Game.gameover);
	}

	[Fact]
	public void FoolsMateEndsTheGameWithTheCheckmateDisplay()
	{
		Play.TwoPlayers();
		Moves("f2f3 e7e5 g2g4");
		Play.Do(Click("d8"), Click("h4"));
		Assert.Contains("Checkmate! 0:1;", FramesUntilGameOver(20));
		Assert.True(Game.gameover && Game.checkmate);
		float a = Alpha("Checkmate");
		Play.Do("wait 1");
		// The Checkmate overlay is visible and still brightening, while the Draw overlay stays
		// hidden.
		Assert.True(Alpha("Checkmate") > a && a > 0);
		Assert.Equal(0, Alpha("Draw"));
		Play.Do("wait 10");
		string mate = Play.Board();
		// A move after the game is over is ignored.
		Play.Move("a2", "a3");
		Assert.Equal(mate, Play.Board());
	}

	[Fact]
	public void UndoAfterMateGoesOnAndRedoShowsTheCheckmateAgain()
	{
		Play.TwoPlayers();
		Moves("f2f3 e7e5 g2g4 d8h4");
		Play.Do("wait 30");
		// After 30 frames the overlay line has no alpha, which Alpha reads as fully shown.
		Assert.Equal(1, Alpha("Checkmate"));
		// In these tests 0.08 0.92 is the undo button and 0.92 0.92 is redo. Undoing the mating
		// move clears gameover and hides the overlay.
		Play.Do("click 0.08 0.92", "wait 3");
		Assert.False(Game.gameover);
		Assert.Equal(0, Alpha("Checkmate"));
		Assert.Equal("rnbqkbnr/pppp.ppp/......../....p.../......P./.....P../PPPPP..P/RNBQKBNR", Play.Board());
		Play.Do("click 0.92 0.92", "wait 10");
		Assert.True(Game.gameover && Game.checkmate);
		Assert.True(Alpha("Checkmate") > 0, "game over by mate, but no Checkmate overlay after redo");
	}

	[Fact]
	public void StalemateEndsTheGameWithTheDrawDisplayAndOneInterstitial()
	{
		Play.TwoPlayers();
		Moves("e2e3 a7a5 d1h5 a8a6 h5a5 h7h5 h2h4 a6h6 a5c7 f7f6 c7d7 e8f7 d7b7 d8d3 b7b8 d3h7 b8c8 f7g6");
		Assert.False(Game.gameover);
		string ended = null;
		// The interstitial line is searched for in the text that ErrorsOf returns for this action.
		string errors = Play.ErrorsOf(() => { Play.Do(Click("c8"), Click("e6")); ended = FramesUntilGameOver(20); Play.Do("wait 5"); });
		Assert.Contains("Stalemate, draw 1/2-1/2;", ended);
		Assert.False(Game.checkmate);
		// Exactly one request must appear over the 20 frames to game over plus 5 more.
		Assert.Single(Array.FindAll(errors.Split('\n'), l => l.Trim() == "ads: interstitial requested"));
		Assert.InRange(Alpha("Draw"), 0.2f, 0.99f);
		Assert.Equal(0, Alpha("Checkmate"));
		Assert.Equal(".....bnr/....p.pq/....Qpkr/.......p/.......P/....P.../PPPP.PP./RNB.KBNR", Play.Board());
	}

	static string Clock(string side)
	{
		foreach (string line in Play.Show().Split('\n'))
			if (line.StartsWith("text Time" + side + " ")) return line.Substring(line.IndexOf('"'));
		return null;
	}

	[Fact]
	public void GraceTimeThenTheClockOfTheSideToMoveRunsUntilTheFlagFalls()
	{
		// Clock 5 minutes, first-move time 5 seconds.
		Play.TwoPlayers("down 0.45 0.45", "up 0.45 0.45", "down 0.45 0.6", "up 0.45 0.6");
		Assert.Equal("\"5:0\"", Clock("White"));
		int grace = Game.timeFirstMove;
		// The grace counter starts at no more than 5 and must not have fallen below 3 yet.
		Assert.InRange(grace, 3, 5);
		// For the whole grace period, White's clock must stay at 5:0 and the counter must never
		// rise.
		for (int i = 0; i < 60 && Game.timeFirstMove > 0; i++)
		{
			Assert.Equal("\"5:0\"", Clock("White"));
			Assert.True(Game.timeFirstMove <= grace);
			Play.Do("wait 1");
		}
		Assert.Equal(0, Game.timeFirstMove);
		Play.Do("wait 11");
		// Eleven frames after grace ends, White's clock has lost its first second.
		Assert.Equal("\"4:59\"", Clock("White"));
		Assert.Equal("\"5:0\"", Clock("Black"));

		Play.Move("e2", "e4");
		string white = Clock("White");
		Play.Do("wait 25");
		// Once White has moved, White's clock holds still for 25 frames while Black's runs.
		Assert.Equal(white, Clock("White"));
		Assert.NotEqual("\"5:0\"", Clock("Black"));
		Play.Move("e7", "e5");
		string black = Clock("Black");
		// Up to 3100 frames are allowed for White's time to run out. The flag fall ends the game
		// with the same message and checkmate flag as a mate against White; Black's clock stays
		// put and White's reads 0:0.
		Assert.Contains("Checkmate! 0:1;", FramesUntilGameOver(3100));
		Assert.True(Game.checkmate);
		Assert.Equal(black, Clock("Black"));
		Assert.Equal("\"0:0\"", Clock("White"));
		Play.Do("wait 2");
		Assert.True(Alpha("Checkmate") > 0);
	}

	[Fact]
	public void UndoAndRedoBetweenTwoPlayersStepOneHalfMove()
	{
		Play.TwoPlayers();
		Moves("e2e4 d7d5 e4d5");
		Play.Do("wait 30");
		Assert.Equal("txBP", Icon("notePlace1/place1"));
		// Between two players one undo takes back one half-move: exd5 goes, White is to move, the
		// lights mark Black's d7d5, and the captured icon is cleared.
		Play.Do("click 0.08 0.92", "wait 3");
		Assert.Equal("rnbqkbnr/ppp.pppp/......../...p..../....P.../......../PPPP.PPP/RNBQKBNR", Play.Board());
		Assert.Equal(1, Game.C0.c0_sidemoves);
		Assert.True(Lit("d7", "OldNewMoveLight") && Lit("d5", "OldNewMoveLight"));
		Assert.Null(Icon("notePlace1/place1"));
		// A second undo returns to the position after e2e4, with Black to move.
		Play.Do("click 0.08 0.92", "wait 3");
		Assert.Equal("rnbqkbnr/pppppppp/......../......../....P.../......../PPPP.PPP/RNBQKBNR", Play.Board());
		Assert.Equal(-1, Game.C0.c0_sidemoves);
		// Two redos restore exd5 and its icon, after which Black can recapture on d5.
		Play.Do("click 0.92 0.92", "wait 3", "click 0.92 0.92", "wait 3");
		Assert.Equal("rnbqkbnr/ppp.pppp/......../...P..../......../......../PPPP.PPP/RNBQKBNR", Play.Board());
		Assert.Equal(-1, Game.C0.c0_sidemoves);
		Assert.Equal("txBP", Icon("notePlace1/place1"));
		Play.Move("d8", "d5");
		Assert.Equal("rnb.kbnr/ppp.pppp/......../...q..../......../......../PPPP.PPP/RNBQKBNR", Play.Board());
	}

	[Fact]
	public void UndoAndRedoAgainstTheComputerStepAWholeMove()
	{
		Play.OnePlayer();
		MoveAndReply("e2e4");
		string replied = Play.Board();
		Assert.Equal(8, Game.C0.c0_moveslist.Length);
		// Against the computer one undo takes back the reply and the player's move together,
		// leaving the start position with White to move.
		Play.Do("click 0.08 0.92", "wait 3");
		Assert.Equal("rnbqkbnr/pppppppp/......../......../......../......../PPPPPPPP/RNBQKBNR", Play.Board());
		Assert.Equal(1, Game.C0.c0_sidemoves);
		// The move list stays empty for 20 frames, so the computer does not replay on its own
		// after the undo.
		Play.Do("wait 20");
		Assert.Equal("", Game.C0.c0_moveslist);
		// Redo restores both half-moves, and the list is whole again with White to move.
		Play.Do("click 0.92 0.92", "wait 3");
		Assert.Equal(replied, Play.Board());
		Play.Do("wait 20");
		Assert.Equal(8, Game.C0.c0_moveslist.Length);
		Assert.Equal(1, Game.C0.c0_sidemoves);
	}

	[Fact]
	public void UndoOfTheComputersFirstMoveWhenThePlayerHasBlackLetsItMoveAgain()
	{
		// MoveColor=-1 gives the player Black, so the computer opens; after 43 frames lastToRead
		// reads 1.
		Play.Start("OnLoadLang=0", "MoveColor=-1");
		Play.Do("click 0.15 0.3", "click 0.6 0.8", "wait 3", "wait 40");
		Assert.Equal(1, Game.lastToRead);
		// Undoing the computer's only move must produce no errors and set lastToRead back to 0,
		// after which the computer moves again.
		string errors = Play.ErrorsOf(() => Play.Do("click 0.08 0.92", "wait 3"));
		Assert.Equal("", errors);
		Assert.Equal(0, Game.lastToRead);
		Play.Do("wait 40");
		Assert.Equal(1, Game.lastToRead);
		Assert.Equal(-1, Game.C0.c0_sidemoves);
	}

	[Fact]
	public void CastlingMovesKingAndRook()
	{
		Play.TwoPlayers();
		Moves("e2e4 e7e5 g1f3 b8c6 f1c4 f8c5");
		Play.Do(Click("e1"));
		Assert.True(Lit("g1", "MoveLight"));
		Play.Do(Click("g1"), "wait 25");
		// Split('/')[7] is rank 1: the king is on g1 and the rook has gone from h1 to f1.
		Assert.Equal("RNBQ.RK.", Play.Board().Split('/')[7]);
		Assert.Equal("wR", Game.C0.c0_D_what_at("f1"));
	}

	[Fact]
	public void EnPassantRemovesThePassedPawn()
	{
		Play.TwoPlayers();
		Moves("e2e4 a7a6 e4e5 d7d5");
		Play.Do(Click("e5"));
		// d6 is empty yet lit as an attack, because the capture takes the pawn that has just
		// passed to d5.
		Assert.True(Lit("d6", "AttackLight"));
		GameObject passed = GameObject.Find("piece_d5");
		Play.Do(Click("d6"), "wait 20");
		Assert.Equal("rnbqkbnr/.pp.pppp/p..P..../......../......../......../PPPP.PPP/RNBQKBNR", Play.Board());
		Assert.Equal("Dead", passed.name);
		Assert.Equal("txBP", Icon("notePlace1/place1"));
	}
}
