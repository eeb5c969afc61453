/*
 * On wake, creates ten copies of the blue stone particle effect, parks them far below the level at
 * y -1000 and parents them here. DestroyBlueStone reuses them in turn, advancing counter and
 * wrapping it modulo 10.
 */
using System;
using UnityEngine;

[Serializable]
public class BlueStoneParticlePool : MonoBehaviour
{
    public GameObject blueStoneParticleFX;

    public GameObject[] blueStoneParticlePool;

    public int counter;

    public BlueStoneParticlePool()
    {
        blueStoneParticlePool = new GameObject[10];
    }
    public virtual void Awake()
    {
        for(int i = 0; i < 10; i ++)
        {
            blueStoneParticlePool[i] = Instantiate(blueStoneParticleFX,new Vector3(0,-1000,0),Quaternion.identity) as GameObject;
            blueStoneParticlePool[i].transform.parent = gameObject.transform;
        }
    }

    public virtual void Main()
    {
    }
}
