/*
 * Produces 2D points inside a rectangle with no two closer than a given radius, using Poisson disc
 * sampling sped up by a background grid. GeneratePoints first seeds Unity's global random state,
 * so the same seed and inputs give the same points, and later Random calls continue from that
 * state. The settings overloads forward to it; the tutorial one shrinks the radius to 80% and the
 * area to 75%, and fixes 40 tries per spawn point. IsValid does the distance test against the grid
 * that GeneratePoints fills.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class NodeGenerator 
{
    public static List<Vector2> GeneratePoints(ArchipelagoSettings settings, Vector2 playArea, int seed) => GeneratePoints(settings.radius, playArea, seed, settings.Density);
    public static List<Vector2> GenerateTutorialPoints(ArchipelagoSettings settings, Vector2 playArea, int seed) => GeneratePoints(settings.radius * 0.8f, playArea * 0.75f, seed, 40);

    public static List<Vector2> GeneratePoints(float radius, Vector2 sampleRegionSize, int seed, int numSamplesBeforeRejection = 30)
    {
        UnityEngine.Random.InitState(seed);

        // A cell of side radius/√2 has a diagonal equal to radius, so each cell holds at most one
        // point; radius 10 over a 100×50 area gives cells of about 7.07 and a 15×8 grid.
        float cellSize = radius / Mathf.Sqrt(2);

        // Grid cells hold a point's index plus one; 0 means the cell is empty.
        int[,] grid = new int[Mathf.CeilToInt(sampleRegionSize.x / cellSize), Mathf.CeilToInt(sampleRegionSize.y / cellSize)];
        List<Vector2> points = new List<Vector2>();
        List<Vector2> spawnPoints = new List<Vector2>();

        // The centre only seeds the search; it is not added to the output.
        spawnPoints.Add(sampleRegionSize / 2);
        while (spawnPoints.Count > 0)
        {
            int spawnIndex = UnityEngine.Random.Range(0, spawnPoints.Count);
            Vector2 spawnCentre = spawnPoints[spawnIndex];
            bool candidateAccepted = false;

            for (int i = 0; i < numSamplesBeforeRejection; i++)
            {
                float angle = UnityEngine.Random.value * Mathf.PI * 2;
                Vector2 dir = new Vector2(Mathf.Sin(angle), Mathf.Cos(angle));
                // Candidates lie in the ring between radius and twice radius from the chosen spawn
                // point.
                Vector2 candidate = spawnCentre + dir * UnityEngine.Random.Range(radius, 2 * radius);
                if (IsValid(candidate, sampleRegionSize, cellSize, radius, points, grid))
                {
                    points.Add(candidate);
                    spawnPoints.Add(candidate);
                    grid[(int)(candidate.x / cellSize), (int)(candidate.y / cellSize)] = points.Count;
                    candidateAccepted = true;
                    // The first valid candidate is kept, and the spawn point stays active for
                    // another round.
                    break;
                }
            }
            if (!candidateAccepted)
            {
                // A spawn point with no valid candidate after all tries is retired; the loop ends
                // when none remain.
                spawnPoints.RemoveAt(spawnIndex);

            }

        }

        return points;
    }
    static bool IsValid(Vector2 candidate, Vector2 sampleRegionSize, float cellSize, float radius, List<Vector2> points, int[,] grid)
    {
        // Candidates outside the region are rejected.
        if (candidate.x >= 0 && candidate.x < sampleRegionSize.x && candidate.y >= 0 && candidate.y < sampleRegionSize.y)
        {
            int cellX = (int)(candidate.x / cellSize);
            int cellY = (int)(candidate.y / cellSize);
            // Two cells each way cover 2×radius/√2, about 1.41 radius, enough to reach any point
            // within radius; the range is clamped at the grid edges.
            int searchStartX = Mathf.Max(0, cellX - 2);
            int searchEndX = Mathf.Min(cellX + 2, grid.GetLength(0) - 1);
            int searchStartY = Mathf.Max(0, cellY - 2);
            int searchEndY = Mathf.Min(cellY + 2, grid.GetLength(1) - 1);

            for (int x = searchStartX; x <= searchEndX; x++)
            {
                for (int y = searchStartY; y <= searchEndY; y++)
                {
                    int pointIndex = grid[x, y] - 1;
                    if (pointIndex != -1)
                    {
                        // Squared distances avoid a square root.
                        float sqrDst = (candidate - points[pointIndex]).sqrMagnitude;
                        if (sqrDst < radius * radius)
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }
        return false;
    }
}
