/*
 * Builds an endless track from a fixed ring of floor planes, each carrying a pool of cube and cone
 * obstacles. Start lays the planes out along z and fills the pools; Update, each time the jet
 * passes a threshold, moves the rearmost plane ahead of the rest, respawns its cubes or cones, and
 * rotates the three lists together so index 0 stays the rearmost plane.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class PlanesChanger : MonoBehaviour
{
    public GameObject jet = null;
    public GameObject cubePrefab = null;
    public GameObject conePrefab = null;
    public GameObject planePrefab = null;
    public int coubesInLine = 0;
    public int linesCount = 0;
    public int planesCount = 0;
    public float planeWidth = 0;
    private List<Transform> planeTransforms = null;
    /// <summary>
    /// Set to half the plane width in Start; Update recycles a plane once the jet passes it by 1000
    /// and then adds one plane width.
    /// </summary>
    private float currentLastPosition = 500f;
    private List<Transform[]> cubes = null;
    private List<Transform[]> cones = null;
    private List<Transform[]> floor = null;

    // Use this for initialization
    private void Start()
    {
        currentLastPosition = planeWidth/2;
        planeTransforms = new List<Transform>(planesCount);
        cubes = new List<Transform[]>(planesCount);
        cones = new List<Transform[]>(planesCount);
        floor = new List<Transform[]>(planesCount);
        for (int i = 0; i < planesCount; ++i)
        {
            var newPlane = Instantiate(planePrefab);
            newPlane.transform.parent = gameObject.transform;
            planeTransforms.Add(newPlane.transform);
            // Planes sit one width apart, starting half a width ahead: with width 1000 the first
            // three get local z 500, 1500 and 2500.
            planeTransforms[planeTransforms.Count - 1].localPosition = new Vector3(0, 0, planeWidth * planeTransforms.Count - currentLastPosition);
            cubes.Add(new Transform[linesCount * coubesInLine]);
            cones.Add(new Transform[linesCount * coubesInLine]);
            floor.Add(new Transform[(int)(planeWidth / 10 * planeWidth / 10)]);
            for (int j = 0; j < linesCount * coubesInLine; ++j)
            {
                GameObject cube = Instantiate( cubePrefab, planeTransforms[cubes.Count - 1]);
                cube.GetComponent<CubeMover>().jet = jet;
                cubes[cubes.Count - 1][j] = cube.transform;
                cubes[cubes.Count - 1][j].localPosition = new Vector3(0, 0, -10000);
                cubes[cubes.Count - 1][j].localPosition = new Vector3(100 * (2 * Mathf.CeilToInt(j / coubesInLine) - 4 + Random.Range(-0.5f, 0.5f)), (Random.Range(0, 2) == 0 ? -1 : 1) * -4000, 100 * (Random.Range(-4f, 4f)));

                //cone
                GameObject cone = Instantiate(conePrefab, planeTransforms[cubes.Count - 1]);
                cone.GetComponent<CubeMover>().jet = jet;
                cones[cones.Count - 1][j] = cone.transform;
                cones[cones.Count - 1][j].localPosition = new Vector3(0, 0, -10000);
            }
        }

    }

    // Update is called once per frame
    private void Update()
    {
        if (null != jet)
        {
            // With width 1000, three planes and the parent at the origin, the first trigger is at
            // jet z 1500, moving the plane at 500 to 3500.
            if (jet.transform.position.z > currentLastPosition + 1000f)
            {
                planeTransforms[0].position = new Vector3(
                    planeTransforms[0].position.x, 
                    planeTransforms[0].position.y, 
                    planeTransforms[0].position.z + (planeWidth * planesCount));
                // Respawn runs on index 0, the plane just moved; sign -1, 0 or 1 picks negative,
                // random or positive y.
                if (Random.Range(0, 2) == 0)
                {
                    SpawnCones(Random.Range(-1, 2));
                }
                else
                {
                    SpawnCubes(Random.Range(-1, 2));
                }
                // Inserting at Count appends, so the moved plane becomes the last entry; cubes and
                // cones rotate the same way to stay aligned.
                planeTransforms.Insert(planeTransforms.Count, planeTransforms[0]);
                planeTransforms.RemoveAt(0);
                cubes.Insert(planeTransforms.Count, cubes[0]);
                cubes.RemoveAt(0);
                cones.Insert(planeTransforms.Count, cones[0]);
                cones.RemoveAt(0);
                currentLastPosition += planeWidth;
            }
        }
    }

    void SpawnCubes(int sign)
    {
        for (int i = 0; i < cones[0].Length; ++i)
        {
            cones[0][i].localPosition = new Vector3(0, 0, -10000);
        }
        for (int i = 0; i < cubes[0].Length; ++i)
        {
            // Kills running CubeMover tweens on this transform before it is moved.
            DOTween.Kill (cubes [0] [i]);
            // A zero sign is resolved once and then kept, so every cube on the plane shares the
            // same side.
            if (sign == 0)
            {
                sign = Random.Range(0, 2) == 0 ? -1 : 1;
            }
            cubes[0][i].localPosition = new Vector3(100 * (2 * Mathf.CeilToInt(i / coubesInLine) - 4 + Random.Range(-0.5f, 0.5f)), sign * 4000, 100 * (Random.Range(-4f, 4f)));
        }
    }

    void SpawnCones(int sign)
    {
        for (int i = 0; i < cubes[0].Length; ++i)
        {
            cubes[0][i].localPosition = new Vector3(0, 0, -10000);
        }
        for (int i = 0; i < cones[0].Length; ++i)
        {
            DOTween.Kill(cones[0][i]);

            // Unlike cubes, a zero sign is redrawn for every cone because it is reset after each
            // use.
            if (sign == 0)
            {
                sign = Random.Range(0, 2) == 0 ? -1 : 1;
                cones[0][i].localPosition = new Vector3(100 * (2 * Mathf.CeilToInt(i / coubesInLine) - 4 + Random.Range(-0.5f, 0.5f)), sign * 4000, 100 * (Random.Range(-4f, 4f)));
                RotateObject(cones[0][i], sign);
                sign = 0;
            }
            else
            {
                cones[0][i].localPosition = new Vector3(100 * (2 * Mathf.CeilToInt(i / coubesInLine) - 4 + Random.Range(-0.5f, 0.5f)), sign * 4000, 100 * (Random.Range(-4f, 4f)));
                RotateObject(cones[0][i], sign);
            }
        }
    }

    void RotateObject(Transform objToRotate, int dir)
    {
        // Positive direction flips the object 180 degrees about x; zero or negative resets it to
        // no rotation.
        if (dir > 0)
        {
            objToRotate.localRotation = Quaternion.Euler(new Vector3(180, 0, 0)); // xaxis
        }
        else
        {
            objToRotate.localRotation = Quaternion.Euler(Vector3.zero);
        }
    }
}
