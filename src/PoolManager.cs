/*
 * Pre-creates inactive brick and destroy-effect objects and hands them out on request. Awake
 * builds the pools: 40 copies of the first brick prefab, one of each other brick prefab, and ten
 * of each effect prefab. GetBrick reuses an inactive brick whose tag matches the requested prefab
 * and instantiates more when none is free. GetBrickDestroyEffect never grows its pool.
 */
using UnityEngine;
using System.Collections.Generic;

public class PoolManager : MonoBehaviour
{
    public static PoolManager current;
    public GameObject[] BrickPrefabs;
    public GameObject[] DestroyEffectPrefabs;

    private List<GameObject> Bricks = new List<GameObject>();
    private GameObject[,] DestroyEffects;

    void Awake()
    {
        current = this;
        InitPool();
    }

    void InitPool()
    {
        //create bricks
        for (int i = 0; i < 40; i++)
        {
            // Forty copies are made only of prefab 0; the other prefabs get one copy each and grow
            // on demand.
            GameObject _brick = Instantiate(BrickPrefabs[0]);
            _brick.SetActive(false);
            Bricks.Add(_brick);
        }

        for (int i = 1; i < BrickPrefabs.Length; i++)
        {
            GameObject _brick = Instantiate(BrickPrefabs[i]);
            _brick.SetActive(false);
            Bricks.Add(_brick);
        }

        //create effects
        DestroyEffects = new GameObject[DestroyEffectPrefabs.Length, 10];
        // DestroyEffects is indexed by [brick type, slot], so effect prefab order must follow the
        // brick type numbers callers pass, such as 6 for coins.
        for (int i = 0; i < DestroyEffectPrefabs.Length; i++)
        {
            for (int j = 0; j < 10; j++)
            {
                GameObject _destroyEffect = Instantiate(DestroyEffectPrefabs[i]);
                _destroyEffect.SetActive(false);
                DestroyEffects[i, j] = _destroyEffect;
            }
        }
    }

    public GameObject GetBrick(int _index)
    {
        for (int i = 0; i < Bricks.Count; i++)
        { 
            // Bricks are matched by tag, not by prefab, so prefabs that share a tag are
            // interchangeable.
            if (!Bricks[i].activeInHierarchy && Bricks[i].tag == GetBrickTag(_index))
            {
                return Bricks[i];
            }
        }

        //instantiate a new one if it was not found
        GameObject _brick = Instantiate(BrickPrefabs[_index]);
        // A new instance is kept in the list, so the pool only grows and later requests can reuse
        // it.
        Bricks.Add(_brick);

        return _brick;
    }

    public GameObject GetBrickDestroyEffect(int _brickType)
    {
        for (int i = 0; i < 10; i++)
        {
            if (!DestroyEffects[_brickType, i].activeInHierarchy)
            {
                return DestroyEffects[_brickType, i];
            }
        }

        // All ten effects of this type are in use; callers must handle null.
        return null;
    }

    public string GetBrickTag(int _index)
    {
        return BrickPrefabs[_index].tag;
    }
}
