/*
 * Hides the swimmer on wake until a speed above 1 shows it and moves it forward each frame.
 */
using UnityEngine;

public class Swimmer : MonoBehaviour
{
    private float speed;
    public Animator anim;
    private void Awake()
    {
        gameObject.SetActive(false);
    }
    public void SetSwimmingSpeed(float _speed)
    {
        // A speed of 1 or less keeps it hidden and unchanged.
        if (_speed > 1)
        {
            gameObject.SetActive(true);
            speed = _speed;
        }
    }
    void Start()
    {
       
    }
    void Update()
    {
        transform.Translate(Vector3.forward * speed * Time.deltaTime);
    }
}
