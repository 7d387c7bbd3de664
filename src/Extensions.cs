using System.Collections.Generic;
using UnityEngine;

public static class Extensions
{
    public static T GetRandom<T>(this List<T> list)
    {
        return list[Random.Range(0, list.Count)];
    }

    /// <summary>
    /// Distinct random picks, at most amount of them.
    /// </summary>
    public static List<T> GetRandom<T>(this List<T> list, int amount)
    {
        List<T> pool = new List<T>(list);
        List<T> picked = new List<T>();
        while (picked.Count < amount && pool.Count > 0)
        {
            int index = Random.Range(0, pool.Count);
            picked.Add(pool[index]);
            pool.RemoveAt(index);
        }
        return picked;
    }

    /// <summary>
    /// The container's first child, hidden, to be copied as a row template.
    /// </summary>
    public static GameObject GetProtoType(this MonoBehaviour owner, Transform container)
    {
        GameObject prototype = container.GetChild(0).gameObject;
        prototype.SetActive(false);
        return prototype;
    }

    /// <summary>
    /// A shown copy beside the template, or under the caller when the template is a prefab.
    /// </summary>
    public static GameObject InstantiatePrototype(this MonoBehaviour owner, GameObject prototype)
    {
        Transform parent = prototype.scene.IsValid() ? prototype.transform.parent : owner.transform;
        GameObject copy = Object.Instantiate(prototype, parent);
        copy.SetActive(true);
        return copy;
    }

    public static T InstantiatePrototype<T>(this MonoBehaviour owner, GameObject prototype)
    {
        return owner.InstantiatePrototype(prototype).GetComponentInChildren<T>();
    }

    public static T InstantiatePrototype<T>(this MonoBehaviour owner, GameObject prototype, Vector3 position)
    {
        GameObject copy = Object.Instantiate(prototype, position, Quaternion.identity);
        copy.SetActive(true);
        return copy.GetComponentInChildren<T>();
    }
}
