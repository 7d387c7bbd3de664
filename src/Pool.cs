/*
 * Creates poolSize Person objects at startup, parks them far away and hides their meshes.
 * GetPerson lends out a person by showing its meshes, and StorePerson resets a person and moves it
 * back to the pool's position.
 */
using System.Linq;
using UnityEngine;

public class Pool : MonoBehaviour
{

    Person[] Persons;
    public int poolSize = 400;
    public static Pool Instance;
	void Awake ()
    {
        transform.position = new Vector3(0, 0, -5000);
        Instance = this;
        Persons = new Person[poolSize];
        for (int i = 0; i < poolSize; i++)
        {
            Persons[i] = this.InstantiatePrototype<Person>(ScriptableSettingsContainer.instance.islandLevels.person);
            Persons[i].meshes.SetActive(false);
        }
	}

    internal Person GetPerson()
    {        
        // Active meshes mark a person as taken; returns null when every pooled person is in use.
        Person p = Persons.Where(item => !item.meshes.activeSelf ).FirstOrDefault();
        if (p == null)
            return null;
        p.meshes.SetActive(true);
        
        return p;
    }

    public void StorePerson(Person p)
    {
        p.Reset();
        p.transform.position = transform.position;
    }
}
