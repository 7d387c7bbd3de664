using Assets.Boats.Scripts;
using Galnovo.Boulevard;
using UnityEngine;

namespace Assets.Boat
{
    public class BoatGainAnimator : MonoBehaviour
    {
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
