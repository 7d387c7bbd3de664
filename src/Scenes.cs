/*
 * Mutable static integers: AWAKE and MENU both hold 0, and GAME holds 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Scenes
{
    public static int AWAKE = 0;
    public static int MENU = 0;
    public static int GAME = 1;
}
