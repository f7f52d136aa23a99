// Stand-in for the outside chess engine on the scene object "Script1", written for this project:
// its own move generation and alpha-beta search on material.
using System;
using UnityEngine;

/// <summary>
/// The message side of the engine. Scriptings sends JSSetDeep and JSRequest; the answer is sent
/// back to "Script2" as EngineAnswer on a later frame.
/// </summary>
public class ChessEngine : MonoBehaviour {
    int level = 3;
    string pendingFen = null;
    int framesToWait = 0;

    /// <summary>Keeps the search level ("0".."7").</summary>
    public void JSSetDeep(string depth) {
        int v;
        if (depth != null && int.TryParse(depth.Trim(), out v)) level = v;
    }

    /// <summary>Keeps the position; the search runs in a later Update.</summary>
    public void JSRequest(string fen) {
        pendingFen = fen;
        framesToWait = 1;
    }

    void Update() {
        if (pendingFen == null) return;
        // Skip one Update so the answer never arrives in the frame of the request.
        if (framesToWait > 0) { framesToWait--; return; }
        string fen = pendingFen;
        pendingFen = null;
        string answer = "";
        try { answer = ChessEngineSearch.BestMove(fen, level); }
        catch (Exception) { answer = ""; }
        if (string.IsNullOrEmpty(answer)) return;
        GameObject target = GameObject.Find("Script2");
        if (target != null) target.SendMessage("EngineAnswer", answer);
    }
}

/// <summary>
/// Board, legal move generation and a negamax alpha-beta search with quiescence, usable without
/// UnityEngine. Squares are 0..63 with a1 = 0, h1 = 7, a8 = 56. Pieces are 1..6 (P N B R Q K),
/// positive for white and negative for black.
/// </summary>
public class ChessEngineSearch {
    /// <summary>Nodes (search plus quiescence) allowed per reply before deepening stops.</summary>
    public const long NodeBudget = 6000000;
    const int Mate = 100000, MaxPly = 64, Inf = 1000000;
    const int FlagEp = 1, FlagCastle = 2, FlagDouble = 3;
    static readonly int[] Value = { 0, 100, 320, 330, 500, 900, 0 };
    static readonly int[] KnDx = { 1, 2, -1, -2, 1, 2, -1, -2 }, KnDy = { 2, 1, 2, 1, -2, -1, -2, -1 };
    // Directions 0..3 are straight (rook), 4..7 diagonal (bishop).
    static readonly int[] Dx = { 1, -1, 0, 0, 1, 1, -1, -1 }, Dy = { 0, 0, 1, -1, 1, -1, 1, -1 };
    static readonly int[] CastleMask = new int[64];

    static ChessEngineSearch() {
        for (int i = 0; i < 64; i++) CastleMask[i] = 15;
        CastleMask[0] = 13; CastleMask[4] = 12; CastleMask[7] = 14;
        CastleMask[56] = 7; CastleMask[60] = 3; CastleMask[63] = 11;
    }

    readonly int[] b = new int[64];
    int side = 1;          // 1 white to move, -1 black
    int castle;            // 1 = K, 2 = Q, 4 = k, 8 = q
    int ep = -1;           // en-passant target square or -1
    readonly int[] king = new int[2];
    // Undo stack
    readonly int[] stCap = new int[MaxPly + 8], stCastle = new int[MaxPly + 8], stEp = new int[MaxPly + 8];
    int sp = 0;
    // Per-ply move buffers and ordering scores
    readonly int[][] moveBuf = new int[MaxPly + 8][], scoreBuf = new int[MaxPly + 8][];
    readonly int[,] killers = new int[MaxPly + 8, 2];
    int rootBest, prevBest;
    bool stop;
    long budget;

    /// <summary>Nodes visited by the last Think call.</summary>
    public long Nodes;

    public ChessEngineSearch() {
        for (int i = 0; i < moveBuf.Length; i++) { moveBuf[i] = new int[256]; scoreBuf[i] = new int[256]; }
    }

    /// <summary>Best move for the side to move as "e2-e4" / "e7-e8=Q", or "" if there is none.</summary>
    public static string BestMove(string fen, int level) {
        var s = new ChessEngineSearch();
        if (!s.SetFen(fen)) return "";
        return s.Think(level, NodeBudget);
    }

    // ---------------------------------------------------------------- FEN

    /// <summary>Reads placement, side, castling rights and en-passant square. False if unusable.</summary>
    public bool SetFen(string fen) {
        Array.Clear(b, 0, 64);
        side = 1; castle = 0; ep = -1; sp = 0;
        if (fen == null) return false;
        string[] parts = fen.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0) return false;
        int r = 7, f = 0;
        foreach (char c in parts[0]) {
            if (c == '/') { r--; f = 0; }
            else if (c >= '1' && c <= '8') f += c - '0';
            else {
                int t = "PNBRQK".IndexOf(char.ToUpperInvariant(c));
                if (t < 0 || r < 0 || f > 7) return false;
                b[r * 8 + f] = char.IsUpper(c) ? t + 1 : -(t + 1);
                f++;
            }
        }
        king[0] = king[1] = -1;
        for (int sq = 0; sq < 64; sq++) {
            if (b[sq] == 6) king[0] = sq;
            if (b[sq] == -6) king[1] = sq;
        }
        if (king[0] < 0 || king[1] < 0) return false;
        if (parts.Length > 1 && parts[1].ToLowerInvariant() == "b") side = -1;
        if (parts.Length > 2) {
            string cs = parts[2];
            if (cs.Contains("K") && b[4] == 6 && b[7] == 4) castle |= 1;
            if (cs.Contains("Q") && b[4] == 6 && b[0] == 4) castle |= 2;
            if (cs.Contains("k") && b[60] == -6 && b[63] == -4) castle |= 4;
            if (cs.Contains("q") && b[60] == -6 && b[56] == -4) castle |= 8;
        }
        if (parts.Length > 3 && parts[3].Length == 2) {
            int ef = parts[3][0] - 'a', er = parts[3][1] - '1';
            // Keep it only if it fits: right rank, empty, and the enemy pawn just past it.
            if (ef >= 0 && ef < 8 && er == (side == 1 ? 5 : 2)) {
                int sq = er * 8 + ef;
                if (b[sq] == 0 && b[sq - 8 * side] == -side) ep = sq;
            }
        }
        return true;
    }

    // ---------------------------------------------------------------- attacks and moves

    static bool OnBoard(int f, int r) { return f >= 0 && f < 8 && r >= 0 && r < 8; }

    /// <summary>Is square sq attacked by side "by" (1 white, -1 black)?</summary>
    bool Attacked(int sq, int by) {
        if (sq < 0) return false;
        int f = sq & 7, r = sq >> 3;
        for (int df = -1; df <= 1; df += 2)
            if (OnBoard(f + df, r - by) && b[(r - by) * 8 + f + df] == by) return true;
        for (int i = 0; i < 8; i++) {
            int nf = f + KnDx[i], nr = r + KnDy[i];
            if (OnBoard(nf, nr) && b[nr * 8 + nf] == 2 * by) return true;
            nf = f + Dx[i]; nr = r + Dy[i];
            if (OnBoard(nf, nr) && b[nr * 8 + nf] == 6 * by) return true;
        }
        for (int d = 0; d < 8; d++) {
            int nf = f + Dx[d], nr = r + Dy[d];
            while (OnBoard(nf, nr)) {
                int p = b[nr * 8 + nf];
                if (p != 0) {
                    if (p == 5 * by || p == (d < 4 ? 4 : 3) * by) return true;
                    break;
                }
                nf += Dx[d]; nr += Dy[d];
            }
        }
        return false;
    }

    bool InCheck(int s) { return Attacked(king[s == 1 ? 0 : 1], -s); }

    static int Encode(int from, int to, int promo, int flag) { return from | (to << 6) | (promo << 12) | (flag << 15); }

    int AddPawn(int[] mv, int n, int from, int to, int flag) {
        int r = to >> 3;
        if (r == 7 || r == 0) {
            for (int p = 5; p >= 2; p--) mv[n++] = Encode(from, to, p, 0);   // Q, R, B, N
        } else mv[n++] = Encode(from, to, 0, flag);
        return n;
    }

    /// <summary>Pseudo-legal moves of the side to move; with capturesOnly, captures and promotions.</summary>
    int Generate(int[] mv, bool capturesOnly) {
        int n = 0;
        for (int sq = 0; sq < 64; sq++) {
            int p = b[sq];
            if (p * side <= 0) continue;
            int t = Math.Abs(p), f = sq & 7, r = sq >> 3;
            if (t == 1) {
                int r1 = r + side;
                if (r1 < 0 || r1 > 7) continue;
                int to = r1 * 8 + f;
                if (b[to] == 0) {
                    if (!capturesOnly || r1 == 7 || r1 == 0) n = AddPawn(mv, n, sq, to, 0);
                    int to2 = to + 8 * side;
                    if (!capturesOnly && r == (side == 1 ? 1 : 6) && b[to2] == 0) mv[n++] = Encode(sq, to2, 0, FlagDouble);
                }
                for (int df = -1; df <= 1; df += 2) {
                    if (f + df < 0 || f + df > 7) continue;
                    to = r1 * 8 + f + df;
                    if (b[to] * side < 0) n = AddPawn(mv, n, sq, to, 0);
                    else if (to == ep) mv[n++] = Encode(sq, to, 0, FlagEp);
                }
            } else if (t == 2 || t == 6) {
                for (int i = 0; i < 8; i++) {
                    int nf = f + (t == 2 ? KnDx[i] : Dx[i]), nr = r + (t == 2 ? KnDy[i] : Dy[i]);
                    if (!OnBoard(nf, nr)) continue;
                    int q = b[nr * 8 + nf];
                    if (q * side > 0 || (capturesOnly && q == 0)) continue;
                    mv[n++] = Encode(sq, nr * 8 + nf, 0, 0);
                }
            } else {
                int d0 = t == 3 ? 4 : 0, d1 = t == 4 ? 4 : 8;
                for (int d = d0; d < d1; d++) {
                    int nf = f + Dx[d], nr = r + Dy[d];
                    while (OnBoard(nf, nr)) {
                        int q = b[nr * 8 + nf];
                        if (q * side > 0) break;
                        if (q != 0 || !capturesOnly) mv[n++] = Encode(sq, nr * 8 + nf, 0, 0);
                        if (q != 0) break;
                        nf += Dx[d]; nr += Dy[d];
                    }
                }
            }
        }
        if (!capturesOnly) {
            int home = side == 1 ? 0 : 56, kBit = side == 1 ? 1 : 4, qBit = side == 1 ? 2 : 8;
            if ((castle & kBit) != 0 && b[home + 5] == 0 && b[home + 6] == 0
                && !Attacked(home + 4, -side) && !Attacked(home + 5, -side) && !Attacked(home + 6, -side))
                mv[n++] = Encode(home + 4, home + 6, 0, FlagCastle);
            if ((castle & qBit) != 0 && b[home + 1] == 0 && b[home + 2] == 0 && b[home + 3] == 0
                && !Attacked(home + 4, -side) && !Attacked(home + 3, -side) && !Attacked(home + 2, -side))
                mv[n++] = Encode(home + 4, home + 2, 0, FlagCastle);
        }
        return n;
    }

    void Make(int m) {
        int from = m & 63, to = (m >> 6) & 63, promo = (m >> 12) & 7, flag = m >> 15;
        int p = b[from];
        stCap[sp] = b[to]; stCastle[sp] = castle; stEp[sp] = ep; sp++;
        b[to] = promo != 0 ? promo * side : p;
        b[from] = 0;
        if (flag == FlagEp) b[to - 8 * side] = 0;
        if (p == 6 * side) {
            king[side == 1 ? 0 : 1] = to;
            if (flag == FlagCastle) {
                if (to > from) { b[from + 1] = b[from + 3]; b[from + 3] = 0; }
                else { b[from - 1] = b[from - 4]; b[from - 4] = 0; }
            }
        }
        castle &= CastleMask[from] & CastleMask[to];
        ep = flag == FlagDouble ? (from + to) / 2 : -1;
        side = -side;
    }

    void Unmake(int m) {
        int from = m & 63, to = (m >> 6) & 63, promo = (m >> 12) & 7, flag = m >> 15;
        side = -side; sp--;
        int p = promo != 0 ? side : b[to];
        b[from] = p;
        b[to] = stCap[sp];
        if (flag == FlagEp) b[to - 8 * side] = -side;
        if (p == 6 * side) {
            king[side == 1 ? 0 : 1] = from;
            if (flag == FlagCastle) {
                if (to > from) { b[from + 3] = b[from + 1]; b[from + 1] = 0; }
                else { b[from - 4] = b[from - 1]; b[from - 1] = 0; }
            }
        }
        castle = stCastle[sp]; ep = stEp[sp];
    }

    /// <summary>After Make: true if the side that just moved left its own king attacked.</summary>
    bool LeftInCheck() { return Attacked(king[side == 1 ? 1 : 0], side); }

    /// <summary>Legal moves of the side to move, as strings.</summary>
    public string[] LegalMoves() {
        var list = new System.Collections.Generic.List<string>();
        int[] mv = new int[256];
        int n = Generate(mv, false);
        for (int i = 0; i < n; i++) {
            Make(mv[i]);
            if (!LeftInCheck()) list.Add(MoveToString(mv[i]));
            Unmake(mv[i]);
        }
        return list.ToArray();
    }

    public static string MoveToString(int m) {
        int from = m & 63, to = (m >> 6) & 63, promo = (m >> 12) & 7;
        string s = Square(from) + "-" + Square(to);
        if (promo != 0) s += "=" + "  NBRQ"[promo];
        return s;
    }

    static string Square(int sq) { return "" + (char)('a' + (sq & 7)) + (char)('1' + (sq >> 3)); }

    // ---------------------------------------------------------------- evaluation

    /// <summary>Material plus a small positional term, from the side to move's view.</summary>
    int Evaluate() {
        int score = 0, officers = 0, kingCentre = 0, kingSafe = 0;
        for (int sq = 0; sq < 64; sq++) {
            int p = b[sq];
            if (p == 0) continue;
            int t = Math.Abs(p), f = sq & 7, r = p > 0 ? sq >> 3 : 7 - (sq >> 3);
            int centre = 7 - (Math.Abs(2 * f - 7) + Math.Abs(2 * r - 7)) / 2;   // 0 corner .. 6 centre
            int v = Value[t];
            if (t == 1) v += (r >= 4 ? (r - 3) * 8 : 0) + ((f == 3 || f == 4) && r >= 3 ? 12 : 0);
            else if (t == 2) v += centre * 4;
            else if (t == 3) v += centre * 2;
            else if (t == 6) {
                kingCentre += p > 0 ? centre : -centre;
                if (r == 0 && (f <= 2 || f >= 6)) kingSafe += p > 0 ? 1 : -1;   // castled-looking king
            } else officers += Value[t];
            score += p > 0 ? v : -v;
        }
        // With few pieces left the king belongs in the centre, before that on a castled square.
        score += officers <= 1700 ? kingCentre * 6 : kingSafe * 15;
        return score * side;
    }

    // ---------------------------------------------------------------- search

    /// <summary>Iterative deepening to max(1, level) plies; keeps the best move of the last full depth.</summary>
    public string Think(int level, long nodeBudget) {
        int maxDepth = Math.Max(1, Math.Min(level, MaxPly / 2));
        Nodes = 0; stop = false;
        Array.Clear(killers, 0, killers.Length);
        string[] legal = LegalMoves();
        if (legal.Length == 0) return "";
        int best = 0;
        prevBest = 0;
        for (int d = 1; d <= maxDepth; d++) {
            budget = d == 1 ? long.MaxValue : nodeBudget;   // depth 1 always completes
            rootBest = 0;
            int score = Search(d, -Inf, Inf, 0);
            if (stop || rootBest == 0) break;
            best = prevBest = rootBest;
            if (legal.Length == 1 || Math.Abs(score) > Mate - MaxPly) break;
        }
        return best == 0 ? legal[0] : MoveToString(best);
    }

    void Order(int[] mv, int[] sc, int n, int ply) {
        for (int i = 0; i < n; i++) {
            int m = mv[i], from = m & 63, to = (m >> 6) & 63, promo = (m >> 12) & 7;
            int s = 0, victim = Math.Abs(b[to]);
            if ((m >> 15) == FlagEp) victim = 1;
            if (victim != 0) s = 100000 + Value[victim] * 10 - Math.Abs(b[from]);
            if (promo != 0) s += 90000 + Value[promo];
            else if (victim == 0 && (m == killers[ply, 0] || m == killers[ply, 1])) s = 50000;
            if (ply == 0 && m == prevBest) s = 1000000;
            sc[i] = s;
        }
    }

    /// <summary>Moves the best-scored remaining move to index i (selection sort, lazily).</summary>
    static void PickNext(int[] mv, int[] sc, int n, int i) {
        int bi = i;
        for (int j = i + 1; j < n; j++) if (sc[j] > sc[bi]) bi = j;
        int tm = mv[i]; mv[i] = mv[bi]; mv[bi] = tm;
        int ts = sc[i]; sc[i] = sc[bi]; sc[bi] = ts;
    }

    int Search(int depth, int alpha, int beta, int ply) {
        bool inCheck = InCheck(side);
        if (inCheck) depth++;                      // check extension: mates on the horizon are seen
        if (depth <= 0 || ply >= MaxPly) return Quiesce(alpha, beta, ply);
        if (++Nodes > budget) { stop = true; return 0; }
        int[] mv = moveBuf[ply], sc = scoreBuf[ply];
        int n = Generate(mv, false);
        Order(mv, sc, n, ply);
        int legal = 0;
        for (int i = 0; i < n; i++) {
            PickNext(mv, sc, n, i);
            int m = mv[i];
            Make(m);
            if (LeftInCheck()) { Unmake(m); continue; }
            legal++;
            int score = -Search(depth - 1, -beta, -alpha, ply + 1);
            Unmake(m);
            if (stop) return 0;
            if (score > alpha) {
                alpha = score;
                if (ply == 0) rootBest = m;
                if (alpha >= beta) {
                    if (b[(m >> 6) & 63] == 0 && m != killers[ply, 0]) { killers[ply, 1] = killers[ply, 0]; killers[ply, 0] = m; }
                    break;
                }
            }
        }
        if (legal == 0) return inCheck ? -Mate + ply : 0;   // faster mates score higher
        return alpha;
    }

    int Quiesce(int alpha, int beta, int ply) {
        if (++Nodes > budget) { stop = true; return 0; }
        int stand = Evaluate();
        if (stand >= beta || ply >= MaxPly) return stand;
        if (stand > alpha) alpha = stand;
        int[] mv = moveBuf[ply], sc = scoreBuf[ply];
        int n = Generate(mv, true);
        Order(mv, sc, n, ply);
        for (int i = 0; i < n; i++) {
            PickNext(mv, sc, n, i);
            int m = mv[i];
            Make(m);
            if (LeftInCheck()) { Unmake(m); continue; }
            int score = -Quiesce(-beta, -alpha, ply + 1);
            Unmake(m);
            if (stop) return 0;
            if (score > alpha) {
                alpha = score;
                if (alpha >= beta) break;
            }
        }
        return alpha;
    }
}
