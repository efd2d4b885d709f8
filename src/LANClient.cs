/*
 * Empty MonoBehaviour; attaching it adds no behaviour to a GameObject.
 */
using UnityEngine;
using System.Net.Sockets;

public class LANClient : MonoBehaviour 
{
}
