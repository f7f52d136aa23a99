// Stand-in written for this project. It replaces the outside chess-rules library (c0_4unity_chess)
// that the game's scripts Scriptings and NotaGenerate call, and has only the members they call.
// It does real chess rules: legal moves, castling, en passant, promotion, check, mate, stalemate,
// FEN output and SAN notation.
using System;
using System.Collections.Generic;
using System.Text;

public class c0_4unity_chess
{
    // Pieces as 5-character entries: colour, piece letter (p N B R Q K), square, ";". E.g. "wpe2;".
    public string c0_position = "";
    // 1 when the player has White, -1 for Black. Only kept for the callers.
    public int c0_side = 1;
    // 1 White to move, -1 Black. c0_move_to leaves it alone; the callers flip it.
    public int c0_sidemoves = 1;
    // Queue of piece movements to animate: "e2e4", "e7e8[Q]", castling "e1g1h1f1[0]".
    public string c0_moves2do = "";
    public bool c0_moving = false;
    // The moves made: "e2e4e7e5", promotions "e7e8[Q]", castling "e1g1[0]".
    public string c0_moveslist = "";
    public string c0_moveslistRemembered = "";
    // File (1-8) of a pawn that has just moved two squares, else 0.
    public int c0_lastmovepawn = 0;
    // Piece letter for the next promotion made by c0_move_to ("" or null means queen).
    public string c0_become_from_engine = "";
    // When not empty, the game starts from this FEN instead of the standard position.
    public string c0_start_FEN = "";
    public bool c0_waitmove = false;

    const string StandardFEN = "rnbqkbnr/pppppppp/8/8/8/8/PPPPPPPP/RNBQKBNR w KQkq - 0 1";

    // Squares are numbered rank * 8 + file, so a1 = 0, h1 = 7, a8 = 56, h8 = 63.
    // Pieces are FEN letters (upper case White, lower case Black), '.' is an empty square.
    class State
    {
        public char[] b = new char[64];
        public bool wK, wQ, bK, bQ;     // castling rights: White/Black, king side/queen side
        public int ep = -1;             // en-passant target square, -1 for none
        public int half = 0;            // halfmove clock
        public int full = 1;            // fullmove number
        public int toMove = 1;          // 1 White, -1 Black

        public State Clone()
        {
            State s = (State)MemberwiseClone();
            s.b = (char[])b.Clone();
            return s;
        }
    }

    // Orthogonal directions first (rook), then diagonal ones (bishop); all eight for queen and king.
    static readonly int[] Dirs = { 1, 0, -1, 0, 0, 1, 0, -1, 1, 1, 1, -1, -1, 1, -1, -1 };
    static readonly int[] KnightJumps = { 1, 2, 2, 1, 2, -1, 1, -2, -1, -2, -2, -1, -2, 1, -1, 2 };

    State st;

    public c0_4unity_chess()
    {
        Replay("");
    }

    // ---------------------------------------------------------------- public members

    public void c0_set_start_position(string movelist)
    {
        Replay(movelist);
    }

    public void c0_setRemembered()
    {
        c0_moveslistRemembered = c0_moveslist;
    }

    public void c0_move_to(string from, string to)
    {
        int f = Sq(from), t = Sq(to);
        if (f < 0 || t < 0 || f == t || st.b[f] == '.') return;
        string queued;
        c0_moveslist += Apply(f, t, PromoLetter(c0_become_from_engine), out queued);
        c0_moves2do += queued;
        c0_moving = true;
        UpdatePosition();
    }

    public bool c0_D_can_be_moved(string from, string to)
    {
        int f = Sq(from), t = Sq(to);
        if (f < 0 || t < 0 || f == t || st.b[f] == '.') return false;
        return IsLegal(st, f, t);
    }

    public string c0_D_what_at(string square)
    {
        int s = Sq(square);
        if (s < 0 || st.b[s] == '.') return "";
        return PieceCode(st.b[s]);
    }

    public string c0_D_last_move_was()
    {
        List<string> list = Entries(c0_moveslist);
        return list.Count == 0 ? "" : list[list.Count - 1].Substring(0, 4);
    }

    public bool c0_D_is_check_to_king(string colour)
    {
        int col = ColourArg(colour);
        return col != 0 && InCheck(st, col);
    }

    public bool c0_D_is_mate_to_king(string colour)
    {
        int col = ColourArg(colour);
        return col != 0 && InCheck(st, col) && !HasLegalMove(st, col);
    }

    public bool c0_D_is_pate_to_king(string colour)
    {
        int col = ColourArg(colour);
        return col != 0 && !InCheck(st, col) && !HasLegalMove(st, col);
    }

    public void c0_take_back()
    {
        List<string> list = Entries(c0_moveslist);
        if (list.Count == 0) return;
        list.RemoveAt(list.Count - 1);
        Replay(string.Concat(list));
    }

    public void c0_take_forward()
    {
        string cur = c0_moveslist ?? "";
        string rem = c0_moveslistRemembered ?? "";
        if (rem.Length <= cur.Length || !rem.StartsWith(cur, StringComparison.Ordinal)) return;
        List<string> next = Entries(rem.Substring(cur.Length));
        if (next.Count == 0) return;
        Replay(cur + next[0]);
    }

    public string c0_get_FEN()
    {
        StringBuilder sb = new StringBuilder();
        for (int r = 7; r >= 0; r--)
        {
            int empty = 0;
            for (int f = 0; f < 8; f++)
            {
                char p = st.b[r * 8 + f];
                if (p == '.') { empty++; continue; }
                if (empty > 0) { sb.Append(empty); empty = 0; }
                sb.Append(p);
            }
            if (empty > 0) sb.Append(empty);
            if (r > 0) sb.Append('/');
        }
        sb.Append(c0_sidemoves > 0 ? " w " : " b ");
        string castle = (st.wK ? "K" : "") + (st.wQ ? "Q" : "") + (st.bK ? "k" : "") + (st.bQ ? "q" : "");
        sb.Append(castle == "" ? "-" : castle);
        sb.Append(' ').Append(st.ep >= 0 ? Name(st.ep) : "-");
        sb.Append(' ').Append(st.half).Append(' ').Append(st.full);
        return sb.ToString();
    }

    public string c0_put_to_PGN(string movelist)
    {
        State s = StartState();
        StringBuilder sb = new StringBuilder();
        foreach (string e in Entries(movelist))
        {
            int f = Sq(e.Substring(0, 2)), t = Sq(e.Substring(2, 2));
            if (f < 0 || t < 0 || f == t || s.b[f] == '.') break;
            if (Colour(s.b[f]) > 0) sb.Append(s.full).Append('.');
            sb.Append(SanAndMake(s, f, t, TagLetter(e))).Append(' ');
        }
        return sb.ToString();
    }

    // ---------------------------------------------------------------- game state helpers

    State StartState()
    {
        return FromFEN(string.IsNullOrEmpty(c0_start_FEN) ? StandardFEN : c0_start_FEN);
    }

    // Sets up the start position and replays the list; the queue is left empty.
    void Replay(string movelist)
    {
        st = StartState();
        c0_lastmovepawn = st.ep >= 0 ? st.ep % 8 + 1 : 0;
        StringBuilder done = new StringBuilder();
        foreach (string e in Entries(movelist))
        {
            int f = Sq(e.Substring(0, 2)), t = Sq(e.Substring(2, 2));
            if (f < 0 || t < 0 || f == t || st.b[f] == '.') break;
            string queued;
            done.Append(Apply(f, t, TagLetter(e), out queued));
        }
        c0_moveslist = done.ToString();
        c0_sidemoves = st.toMove;
        c0_moves2do = "";
        c0_moving = false;
        UpdatePosition();
    }

    // Makes a move on the current state. Returns its entry for c0_moveslist and gives the
    // entries for c0_moves2do in 'queued'.
    string Apply(int f, int t, char promo, out string queued)
    {
        bool pawn = Kind(st.b[f]) == 'P';
        string move = Name(f) + Name(t);
        int rookFrom, rookTo;
        Make(st, f, t, promo, out rookFrom, out rookTo);
        c0_lastmovepawn = pawn && Math.Abs(t - f) == 16 ? f % 8 + 1 : 0;
        if (rookFrom >= 0)
        {
            queued = move + Name(rookFrom) + Name(rookTo) + "[0]";
            return move + "[0]";
        }
        if (pawn && (t / 8 == 0 || t / 8 == 7)) move += "[" + promo + "]";
        queued = move;
        return move;
    }

    void UpdatePosition()
    {
        StringBuilder sb = new StringBuilder();
        for (int s = 0; s < 64; s++)
            if (st.b[s] != '.') sb.Append(PieceCode(st.b[s])).Append(Name(s)).Append(';');
        c0_position = sb.ToString();
    }

    // Splits a move list into entries of 4 characters, or 7 with a "[x]" tag.
    static List<string> Entries(string list)
    {
        List<string> res = new List<string>();
        if (list == null) return res;
        int i = 0;
        while (i + 4 <= list.Length)
        {
            int len = (i + 7 <= list.Length && list[i + 4] == '[') ? 7 : 4;
            res.Add(list.Substring(i, len));
            i += len;
        }
        return res;
    }

    static State FromFEN(string fen)
    {
        State s = new State();
        for (int i = 0; i < 64; i++) s.b[i] = '.';
        string[] parts = fen.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        int r = 7, f = 0;
        foreach (char c in parts[0])
        {
            if (c == '/') { r--; f = 0; }
            else if (c >= '1' && c <= '8') f += c - '0';
            else
            {
                if (r >= 0 && f < 8 && "PNBRQKpnbrqk".IndexOf(c) >= 0) s.b[r * 8 + f] = c;
                f++;
            }
        }
        s.toMove = parts.Length > 1 && parts[1] == "b" ? -1 : 1;
        string castle = parts.Length > 2 ? parts[2] : "-";
        s.wK = castle.IndexOf('K') >= 0;
        s.wQ = castle.IndexOf('Q') >= 0;
        s.bK = castle.IndexOf('k') >= 0;
        s.bQ = castle.IndexOf('q') >= 0;
        s.ep = parts.Length > 3 ? Sq(parts[3]) : -1;
        if (parts.Length > 4) int.TryParse(parts[4], out s.half);
        if (parts.Length > 5 && !int.TryParse(parts[5], out s.full)) s.full = 1;
        if (s.full < 1) s.full = 1;
        return s;
    }

    // ---------------------------------------------------------------- small helpers

    static int Sq(string name)
    {
        if (name == null || name.Length < 2) return -1;
        int f = name[0] - 'a', r = name[1] - '1';
        if (f < 0 || f > 7 || r < 0 || r > 7) return -1;
        return r * 8 + f;
    }

    static string Name(int sq)
    {
        return "" + (char)('a' + sq % 8) + (char)('1' + sq / 8);
    }

    static int Colour(char p)
    {
        if (p == '.') return 0;
        return char.IsUpper(p) ? 1 : -1;
    }

    static char Kind(char p)
    {
        return char.ToUpper(p);
    }

    static char Piece(char kind, int col)
    {
        return col > 0 ? kind : char.ToLower(kind);
    }

    // "wp", "bN", ...
    static string PieceCode(char p)
    {
        char k = Kind(p);
        return (Colour(p) > 0 ? "w" : "b") + (k == 'P' ? "p" : k.ToString());
    }

    static int ColourArg(string colour)
    {
        if (colour == "w") return 1;
        if (colour == "b") return -1;
        return 0;
    }

    static char PromoLetter(string letter)
    {
        if (string.IsNullOrEmpty(letter)) return 'Q';
        char c = char.ToUpper(letter[0]);
        return "QRBN".IndexOf(c) >= 0 ? c : 'Q';
    }

    // The promotion letter of a list entry such as "e7e8[N]"; queen when there is none.
    static char TagLetter(string entry)
    {
        return entry.Length == 7 ? PromoLetter(entry.Substring(5, 1)) : 'Q';
    }

    // ---------------------------------------------------------------- rules

    // Pseudo-legal target squares of the piece on 'from' (castling already checked for attacks).
    static void Targets(State s, int from, List<int> list)
    {
        char p = s.b[from];
        int col = Colour(p);
        switch (Kind(p))
        {
            case 'P': PawnTargets(s, from, col, list); break;
            case 'N': Steps(s, from, col, KnightJumps, list); break;
            case 'B': Slides(s, from, col, 4, 8, list); break;
            case 'R': Slides(s, from, col, 0, 4, list); break;
            case 'Q': Slides(s, from, col, 0, 8, list); break;
            case 'K': Steps(s, from, col, Dirs, list); CastleTargets(s, from, col, list); break;
        }
    }

    static void PawnTargets(State s, int from, int col, List<int> list)
    {
        int f = from % 8, r = from / 8, r1 = r + col;
        if (r1 < 0 || r1 > 7) return;
        if (s.b[r1 * 8 + f] == '.')
        {
            list.Add(r1 * 8 + f);
            int r2 = r + 2 * col;
            if (r == (col > 0 ? 1 : 6) && s.b[r2 * 8 + f] == '.') list.Add(r2 * 8 + f);
        }
        for (int df = -1; df <= 1; df += 2)
        {
            int f1 = f + df;
            if (f1 < 0 || f1 > 7) continue;
            int t = r1 * 8 + f1;
            if (Colour(s.b[t]) == -col) list.Add(t);
            else if (t == s.ep && s.b[t] == '.' && r1 == (col > 0 ? 5 : 2) && s.b[r * 8 + f1] == Piece('P', -col))
                list.Add(t);
        }
    }

    static void Steps(State s, int from, int col, int[] d, List<int> list)
    {
        int f = from % 8, r = from / 8;
        for (int i = 0; i < d.Length; i += 2)
        {
            int f1 = f + d[i], r1 = r + d[i + 1];
            if (f1 < 0 || f1 > 7 || r1 < 0 || r1 > 7) continue;
            if (Colour(s.b[r1 * 8 + f1]) != col) list.Add(r1 * 8 + f1);
        }
    }

    // Rays from 'from' along directions firstDir..lastDir-1 of Dirs.
    static void Slides(State s, int from, int col, int firstDir, int lastDir, List<int> list)
    {
        for (int d = firstDir; d < lastDir; d++)
        {
            int f = from % 8 + Dirs[2 * d], r = from / 8 + Dirs[2 * d + 1];
            while (f >= 0 && f <= 7 && r >= 0 && r <= 7)
            {
                int c = Colour(s.b[r * 8 + f]);
                if (c != col) list.Add(r * 8 + f);
                if (c != 0) break;
                f += Dirs[2 * d];
                r += Dirs[2 * d + 1];
            }
        }
    }

    // Castling: right still held, rook in its corner, squares between empty, and the king not in
    // check, not passing through or landing on an attacked square.
    static void CastleTargets(State s, int from, int col, List<int> list)
    {
        int home = col > 0 ? 4 : 60;
        bool kingSide = col > 0 ? s.wK : s.bK, queenSide = col > 0 ? s.wQ : s.bQ;
        if (from != home || (!kingSide && !queenSide)) return;
        char rook = Piece('R', col);
        if (Attacked(s, home, -col)) return;
        if (kingSide && s.b[home + 3] == rook && s.b[home + 1] == '.' && s.b[home + 2] == '.'
            && !Attacked(s, home + 1, -col) && !Attacked(s, home + 2, -col))
            list.Add(home + 2);
        if (queenSide && s.b[home - 4] == rook && s.b[home - 1] == '.' && s.b[home - 2] == '.' && s.b[home - 3] == '.'
            && !Attacked(s, home - 1, -col) && !Attacked(s, home - 2, -col))
            list.Add(home - 2);
    }

    // Is square 'sq' attacked by a piece of colour 'by'?
    static bool Attacked(State s, int sq, int by)
    {
        int f = sq % 8, r = sq / 8;
        int pr = r - by;
        if (pr >= 0 && pr <= 7)
            for (int df = -1; df <= 1; df += 2)
                if (f + df >= 0 && f + df <= 7 && s.b[pr * 8 + f + df] == Piece('P', by)) return true;
        if (StepAttack(s, f, r, KnightJumps, Piece('N', by))) return true;
        if (StepAttack(s, f, r, Dirs, Piece('K', by))) return true;
        for (int d = 0; d < 8; d++)
        {
            int f1 = f + Dirs[2 * d], r1 = r + Dirs[2 * d + 1];
            while (f1 >= 0 && f1 <= 7 && r1 >= 0 && r1 <= 7)
            {
                char p = s.b[r1 * 8 + f1];
                if (p != '.')
                {
                    char k = Kind(p);
                    if (Colour(p) == by && (k == 'Q' || k == (d < 4 ? 'R' : 'B'))) return true;
                    break;
                }
                f1 += Dirs[2 * d];
                r1 += Dirs[2 * d + 1];
            }
        }
        return false;
    }

    static bool StepAttack(State s, int f, int r, int[] d, char piece)
    {
        for (int i = 0; i < d.Length; i += 2)
        {
            int f1 = f + d[i], r1 = r + d[i + 1];
            if (f1 >= 0 && f1 <= 7 && r1 >= 0 && r1 <= 7 && s.b[r1 * 8 + f1] == piece) return true;
        }
        return false;
    }

    static bool InCheck(State s, int col)
    {
        int king = Array.IndexOf(s.b, Piece('K', col));
        return king >= 0 && Attacked(s, king, -col);
    }

    // Would moving from->to leave the mover's own king in check?
    static bool LeavesCheck(State s, int from, int to)
    {
        int col = Colour(s.b[from]);
        State c = s.Clone();
        int rf, rt;
        Make(c, from, to, 'Q', out rf, out rt);
        return InCheck(c, col);
    }

    static bool IsLegal(State s, int from, int to)
    {
        List<int> list = new List<int>();
        Targets(s, from, list);
        return list.Contains(to) && !LeavesCheck(s, from, to);
    }

    static bool HasLegalMove(State s, int col)
    {
        List<int> list = new List<int>();
        for (int from = 0; from < 64; from++)
        {
            if (Colour(s.b[from]) != col) continue;
            list.Clear();
            Targets(s, from, list);
            foreach (int to in list)
                if (!LeavesCheck(s, from, to)) return true;
        }
        return false;
    }

    // Makes a move on 's' without checking it. Castling also moves the rook (given back in
    // rookFrom/rookTo, else -1); en passant removes the passed pawn; a pawn on the last rank
    // becomes 'promo'.
    static void Make(State s, int from, int to, char promo, out int rookFrom, out int rookTo)
    {
        char p = s.b[from];
        int col = Colour(p);
        char kind = Kind(p);
        bool capture = s.b[to] != '.';
        rookFrom = rookTo = -1;

        if (kind == 'P' && to == s.ep && from % 8 != to % 8 && s.b[to] == '.')
        {
            s.b[from / 8 * 8 + to % 8] = '.';
            capture = true;
        }
        s.b[to] = p;
        s.b[from] = '.';
        if (kind == 'P' && (to / 8 == 0 || to / 8 == 7)) s.b[to] = Piece(promo, col);
        if (kind == 'K' && Math.Abs(to % 8 - from % 8) == 2)
        {
            rookFrom = to > from ? from + 3 : from - 4;
            rookTo = to > from ? from + 1 : from - 1;
            s.b[rookTo] = s.b[rookFrom];
            s.b[rookFrom] = '.';
        }

        // Rights go once a king or rook leaves its square or a piece lands on it (a capture).
        foreach (int sq in new[] { from, to })
        {
            if (sq == 4) s.wK = s.wQ = false;
            if (sq == 7) s.wK = false;
            if (sq == 0) s.wQ = false;
            if (sq == 60) s.bK = s.bQ = false;
            if (sq == 63) s.bK = false;
            if (sq == 56) s.bQ = false;
        }

        s.ep = kind == 'P' && Math.Abs(to - from) == 16 ? (from + to) / 2 : -1;
        s.half = kind == 'P' || capture ? 0 : s.half + 1;
        if (col < 0) s.full++;
        s.toMove = -col;
    }

    // The move in SAN (O-O, Nbd7, exd5, e8=Q, with + or #); the move is made on 's'.
    static string SanAndMake(State s, int from, int to, char promo)
    {
        char p = s.b[from];
        int col = Colour(p);
        char kind = Kind(p);
        string san;
        if (kind == 'K' && Math.Abs(to % 8 - from % 8) == 2)
        {
            san = to > from ? "O-O" : "O-O-O";
        }
        else if (kind == 'P')
        {
            bool capture = s.b[to] != '.' || from % 8 != to % 8;
            san = (capture ? Name(from).Substring(0, 1) + "x" : "") + Name(to);
            if (to / 8 == 0 || to / 8 == 7) san += "=" + promo;
        }
        else
        {
            bool sameFile = false, sameRank = false, other = false;
            for (int o = 0; o < 64; o++)
            {
                if (o == from || s.b[o] != p || !IsLegal(s, o, to)) continue;
                other = true;
                if (o % 8 == from % 8) sameFile = true;
                if (o / 8 == from / 8) sameRank = true;
            }
            string dis = "";
            if (other)
            {
                if (!sameFile) dis = Name(from).Substring(0, 1);
                else if (!sameRank) dis = Name(from).Substring(1, 1);
                else dis = Name(from);
            }
            san = kind + dis + (s.b[to] != '.' ? "x" : "") + Name(to);
        }
        int rf, rt;
        Make(s, from, to, promo, out rf, out rt);
        if (InCheck(s, -col)) san += HasLegalMove(s, -col) ? "+" : "#";
        return san;
    }
}
