/*
 * Holds a food and people amount used for island stocks, boat cargo and raids. The operators
 * return new objects and leave their operands unchanged. + and − keep the left side's lootId,
 * while / leaves it at −1.
 */
using System;
using UnityEngine;

[Serializable]
public class Loot
{
    public int lootId = -1;
    public int food, people;

    public Loot()
    {
        food = 0;
        people = 0;
    }

    public Loot(Loot basedon)
    {
        food = basedon.food;
        people = basedon.people;
    }

    public Loot(int food, int people)
    {
        this.food = food;
        this.people = people;
    }



    public static Loot operator +(Loot A, Loot B)
    {
        return new Loot()
        {
            lootId = A.lootId,
            food = A.food + B.food,
            people = A.people + B.people
        };
    }

    public static Loot operator -(Loot A, Loot B)
    {
        return new Loot()
        {
            lootId = A.lootId,
            food = A.food - B.food,
            people = A.people - B.people
        };
    }

    public static Loot operator /(Loot A, int B)
    {
        // Integer division truncates before FloorToInt: 7 food / 2 gives 3.
        return new Loot()
        {
            food = Mathf.FloorToInt(A.food / B),
            people = Mathf.FloorToInt(A.people / B)
        };
    }

    public void Decay(float decaySpeed)
    {
        // Each person eats decaySpeed food per tick. With 100 people and 0.02, used is 2, so 10
        // food drops to 8. With only 1 food, food drops to 0 and people lose CeilToInt(1 + 0.5) =
        // 2, never going below 0.
        float used = people * decaySpeed;

        if (food > used)
        {
            food -= Mathf.RoundToInt(used);
        }
        else
        {
            used -= food;
            food = 0;
            people -= Mathf.CeilToInt(used + 0.5f);
            people = Mathf.Max(0, people);
        }
    }

    internal void Clear()
    {
        food = 0;
        people = 0;
    }

    internal bool isEmpty()
    {
        return food + people == 0;
    }
}
