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
