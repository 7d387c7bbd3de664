/*
 * Shows one building per level: a tent at 1, a hut at 2 and a house at 3. Any other level hides
 * all three.
 */
using UnityEngine;

public class HouseLevels : MonoBehaviour {
	public GameObject House;
	public GameObject Hut;
	public GameObject Tent;

	/// <summary>
	/// Starting at -1 makes the first call with any level of 0 or more take effect.
	/// </summary>
	int curlevel=-1;
    internal void setLevel(int p)
    {
        if (curlevel != p)
        {
            curlevel = p;

            House.SetActive(p == 3);
            Hut.SetActive(p == 2);
            Tent.SetActive(p == 1);
        }
    }
}
