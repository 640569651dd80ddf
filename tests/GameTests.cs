// The game, played as Program builds it, through the stand-in's input lines.
using UnityEngine;
using Xunit;

public class GameTests {
    /// <summary>
    /// Program.Start reloads the entrance scene, and the click at the screen centre moves it on to
    /// MainGame, so every test that calls this starts from a fresh start position.
    /// </summary>
    static void NewGame() {
        Program.Start();
        Engine.Play("click 400 400");
    }

    // Drags the piece on square [r, c] to [r1, c1], by the pixels at the squares' centres.
    static void Move(int r, int c, int r1, int c1) {
        // Squares are 100 pixels on the 800 by 800 screen, with row 0 drawn at the top, so [1, 4]
        // to [3, 4] becomes "drag 450 650 450 450". Play turns that into a press, a drag and a
        // release frame.
        Engine.Play($"drag {100 * c + 50} {750 - 100 * r} {100 * c1 + 50} {750 - 100 * r1}");
    }

    static GameObject Find(string tag) => GameObject.FindGameObjectWithTag(tag);

    /// <summary>
    /// Checks both the board's cell and the tagged object's position, using the same formula
    /// PlacePieces uses to place pieces.
    /// </summary>
    static void AssertAt(string tag, int r, int c) {
        Assert.Equal(tag, Board.board[r, c]);
        Vector3 p = Find(tag).transform.position;
        Assert.Equal((-17.5f + 1.25f * c, 4.375f - 1.25f * r), (p.x, p.y));
    }

    // A new game with only these pieces, white to move.
    static void SetPosition(params (string tag, int r, int c)[] pieces) {
        NewGame();
        // Destroys the objects that NewGame placed, found by their tags, before a board of only
        // the given pieces replaces the full one.
        foreach (string cell in Board.board) {
            UnityEngine.Object.Destroy(Find(cell));
        }
        string[,] board = new string[8, 8];
        for (int i = 0; i < 64; i++) {
            // Spreads the 64 indices over rows and columns, so i = 10 fills [1, 2]; "X" marks an
            // empty cell.
            board[i / 8, i % 8] = "X";
        }
        foreach (var p in pieces) {
            board[p.r, p.c] = p.tag;
        }
        Board.SetBoard(board);
        // The second character of each tag selects the movement script, so a tag such as "Wr1"
        // gets RookMovement. A character with no entry in Scripts throws.
        Program.PlacePieces(board);
    }

    [Fact]
    public void ClickOrSpaceStartsTheGame() {
        Program.Start();
        Engine.Play("key a");
        Assert.Equal("EntranceScene", Engine.Scene);
        Engine.Play("click 400 400");
        Assert.Equal("MainGame", Engine.Scene);
        // Program.Start loads EntranceScene again, so the space key is tried from the entrance
        // scene and not from the running game.
        Program.Start();
        Engine.Play("key space");
        Assert.Equal("MainGame", Engine.Scene);
    }

    [Fact]
    public void WhitePawnMovesTwoSquaresForward() {
        NewGame();
        Move(1, 4, 3, 4);
        AssertAt("Wp5", 3, 4);
        Assert.Equal("X", Board.board[1, 4]);
    }

    [Fact]
    public void RookThroughItsOwnPawnIsRefused() {
        NewGame();
        // Validator stops the rook at the white pawn on [1, 0], so both the rook and the empty
        // target are unchanged.
        Move(0, 0, 2, 0);
        AssertAt("Wr1", 0, 0);
        Assert.Equal("X", Board.board[2, 0]);
    }

    [Fact]
    public void SidesMoveInTurn() {
        NewGame();
        Move(6, 4, 4, 4);
        AssertAt("Bp5", 6, 4);
        Move(1, 4, 3, 4);
        Move(6, 4, 4, 4);
        AssertAt("Bp5", 4, 4);
    }

    [Fact]
    public void QueenTakesHerOwnPieceOnlyOnHerFlaggedMove() {
        NewGame();
        Move(0, 3, 1, 3);
        AssertAt("Wq", 1, 3);
        Assert.Null(Find("Wp4"));
        Move(6, 0, 5, 0);
        Move(0, 1, 1, 1);
        AssertAt("Wn1", 0, 1);
        AssertAt("Wp2", 1, 1);
    }

    [Fact]
    public void TakingTheLastBlackPieceWins() {
        SetPosition(("Wr1", 0, 0), ("Bp1", 5, 0), ("Bk", 6, 7));
        // Row 5 is clear from column 1 to 6, so the rook's later move along it reaches the king
        // and the scene becomes WhiteWins.
        Move(0, 0, 5, 0);
        Assert.Null(Find("Bp1"));
        AssertAt("Wr1", 5, 0);
        Move(6, 7, 5, 7);
        Move(5, 0, 5, 7);
        Assert.Equal("Wr1", Board.board[5, 7]);
        Assert.Equal("WhiteWins", Engine.Scene);
    }

    [Fact]
    public void PromotedQueenPlaysOnAndRefusedDropsStillGoBack() {
        SetPosition(("Wp1", 6, 0), ("Bk", 7, 7));
        Move(6, 0, 7, 0);
        AssertAt("Wq1", 7, 0);
        Assert.Null(Find("Wp1"));
        Assert.Equal("X", Board.board[6, 0]);
        Move(7, 7, 5, 7);
        AssertAt("Bk", 7, 7);
        Move(7, 7, 6, 7);
        Move(7, 0, 7, 3);
        AssertAt("Wq1", 7, 3);
    }

    [Theory]
    [InlineData("Bq", 1, "Victory", false)]
    [InlineData("Wq", -1, "Loser", false)]
    [InlineData("Wq", 0, "EntranceScene", true)]
    [InlineData("Wk", 1, "EntranceScene", false)]
    public void VictoryViewLoadsTheOutcomeOrQuitsOnATie(string tag, int bonus, string scene, bool quits) {
        Program.Start();
        // Quitting is static and stays set across tests, so it is cleared before each row.
        Engine.Quitting = false;
        new GameObject().AddComponent<Victory>().VictoryView(tag, bonus);
        Engine.Play("key a");
        Assert.Equal(scene, Engine.Scene);
        Assert.Equal(quits, Engine.Quitting);
    }

    [Fact]
    public void RookMovesAlongColumnsAndRowsToTheSquareUnderThePointer() {
        NewGame();
        Move(1, 0, 3, 0);
        Move(6, 0, 5, 0);
        Move(0, 0, 2, 0);
        AssertAt("Wr1", 2, 0);
        Move(6, 1, 5, 1);
        // The target x of 300 lies on the border between columns 2 and 3, and the assertion
        // expects column 3.
        Engine.Play("drag 50 550 300 550");
        AssertAt("Wr1", 2, 3);
        Move(6, 2, 5, 2);
        Move(2, 3, 3, 4);
        AssertAt("Wr1", 2, 3);
    }

    [Fact]
    public void BishopMovesDiagonallyAndSwapsSquaresOnce() {
        NewGame();
        Move(1, 2, 3, 2);
        Move(0, 2, 1, 2);
        AssertAt("Wb1", 0, 2);
        Move(6, 0, 5, 0);
        Move(0, 2, 1, 2);
        AssertAt("Wb1", 1, 2);
        Move(6, 1, 5, 1);
        Move(1, 2, 2, 2);
        AssertAt("Wb1", 1, 2);
        Move(0, 5, 1, 5);
        AssertAt("Wb2", 0, 5);
        Move(1, 2, 2, 3);
        AssertAt("Wb1", 2, 3);
    }

    [Fact]
    public void QueenMovesAlongLinesAndDiagonals() {
        NewGame();
        // A drop on the same square makes zero steps, and the queen stays.
        Move(0, 3, 0, 3);
        AssertAt("Wq", 0, 3);
        Move(1, 3, 3, 3);
        Move(6, 0, 5, 0);
        Move(0, 3, 2, 3);
        AssertAt("Wq", 2, 3);
        Move(6, 1, 5, 1);
        Move(2, 3, 4, 5);
        AssertAt("Wq", 4, 5);
    }

    [Fact]
    public void KingMovesOneSquare() {
        NewGame();
        Move(1, 4, 3, 4);
        Move(6, 0, 5, 0);
        Move(0, 4, 2, 4);
        AssertAt("Wk", 0, 4);
        Move(0, 4, 1, 4);
        AssertAt("Wk", 1, 4);
    }

    [Fact]
    public void KnightJumpsTwoDiagonallyOrStepsOneAlongALine() {
        NewGame();
        Move(0, 1, 2, 2);
        AssertAt("Wn1", 0, 1);
        // The pawn on [1, 2] is on the knight's path, and Validator lets only knights pass over a
        // piece.
        Move(0, 1, 2, 3);
        AssertAt("Wn1", 2, 3);
        Move(6, 0, 5, 0);
        Move(2, 3, 3, 3);
        AssertAt("Wn1", 3, 3);
    }

    [Fact]
    public void PawnMovesTwoOnlyFirstAndOneSideways() {
        NewGame();
        Move(1, 4, 2, 4);
        Move(6, 0, 5, 0);
        Move(2, 4, 4, 4);
        AssertAt("Wp5", 2, 4);
        Move(2, 4, 2, 5);
        AssertAt("Wp5", 2, 5);
    }

    [Fact]
    public void OnlyAKnightPassesOverAPiece() {
        NewGame();
        // The pawn on [1, 4] blocks this diagonal. The knight then lands on [2, 4], so the pawn's
        // two-step move is blocked on its first square.
        Move(0, 3, 2, 5);
        AssertAt("Wq", 0, 3);
        Move(0, 6, 2, 4);
        Move(6, 0, 5, 0);
        Move(1, 4, 3, 4);
        AssertAt("Wp5", 1, 4);
    }
}
