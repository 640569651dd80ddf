// Program does the Unity engine's part for the game on the stand-in in stubs/UnityEngine (the
// screen, the main camera, the scenes and the queen templates), then runs the engine's loop.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Program {
    static readonly Dictionary<char, Type> Scripts = new Dictionary<char, Type> {
        { 'p', typeof(PawnMovement) }, { 'r', typeof(RookMovement) }, { 'n', typeof(KnightMovement) },
        { 'b', typeof(BishopMovement) }, { 'q', typeof(QueenMovement) }, { 'k', typeof(KingMovement) }
    };

    public static void Main() {
        Start();
        Engine.Run(Console.In);
    }

    public static void Start() {
        Screen.width = 800;
        Screen.height = 800;
        // Orthographic size 5 on the square 800 x 800 screen gives a 10-unit view, so cells are
        // 1.25 and column 0's centre is -13.125 - 5 + 0.625 = -17.5.
        Camera.main = new Camera { position = new Vector3(-13.125f, 0, -10), orthographicSize = 5 };
        Resources.assets["EntranceScene/Prefab/bq"] = Queen();
        Resources.assets["EntranceScene/Prefab/wq"] = Queen();
        // This must be set before Load, which calls BuildScene at once.
        Engine.BuildScene = Build;
        Engine.Load("EntranceScene");
    }

    static GameObject Queen() {
        GameObject queen = new GameObject();
        queen.AddComponent<QueenMovement>();
        queen.AddComponent<SpriteRenderer>();
        return queen;
    }

    static void Build(string scene) {
        // Any other scene name, such as the ones Victory loads, builds nothing.
        if (scene == "EntranceScene") {
            new GameObject().AddComponent<StartButton>();
        } else if (scene == "MainGame") {
            new GameObject().AddComponent<Board>();
            PlacePieces(Board.board);
        }
    }

    // One object per occupied cell, tagged with it, at its square.
    public static void PlacePieces(string[,] board) {
        for (int row = 0; row < 8; row++) {
            for (int col = 0; col < 8; col++) {
                if (board[row, col] != "X") {
                    GameObject piece = new GameObject { tag = board[row, col] };
                    // Row 0 is the top row, at y 4.375.
                    piece.transform.position = new Vector3(-17.5f + 1.25f * col, 4.375f - 1.25f * row, 0);
                    piece.AddComponent<SpriteRenderer>();
                    // The tag's second character picks the script, and a letter not in Scripts
                    // throws.
                    piece.AddComponent(Scripts[board[row, col][1]]);
                }
            }
        }
    }
}
