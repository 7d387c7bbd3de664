/*
 * Exposes one mutable static string, ServerLocation, as a shared base address.
 */
using UnityEngine;

public static class ServerSettings
{
    public static string ServerLocation = "http://game-server.example/";
}
