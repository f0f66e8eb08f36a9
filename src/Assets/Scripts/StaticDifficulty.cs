/*
 * Keeps the selected mode in a static field, so it outlives scene loads. It starts as Disabled,
 * the enum's default value.
 */
using UnityEngine;

public enum Difficulty {
    Disabled,
    Easy,
    Medium,
    Hard,
}

public static class StaticDifficulty {
    static Difficulty difficulty;

    public static Difficulty Difficulty {
        get {
            return difficulty;
        }
        set {
            difficulty = value;
        }
    }
}
