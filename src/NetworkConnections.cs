/*
 * Declares the NetworkConnections component and the Post class, neither of which has members.
 */
using UnityEngine;

public class NetworkConnections : MonoBehaviour
{

}
public class Post
{

}
