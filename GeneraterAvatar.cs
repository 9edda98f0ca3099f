/*
 * Builds one skinned mesh on this object from the first entry of each of four part lists. Each
 * part's mesh, materials and bones are gathered, and its bones are matched by name to this
 * object's child transforms. The meshes are combined without merging submeshes, so each keeps its
 * own materials. In the waiting room or playing state the part objects are destroyed after use and
 * the component removes itself after the first build; otherwise pressing Space rebuilds.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[RequireComponent(typeof(SkinnedMeshRenderer))]
public class GeneraterAvatar : MonoBehaviour
{
    SkinnedMeshRenderer smr;
    Mesh mesh;
    Transform[] allBones;

    //皮肤装备
    public List<GameObject> bodyList = new List<GameObject>();			      //玩家身体
    public List<GameObject> clothingList = new List<GameObject>();              //服装
    public List<GameObject> accessory_Body = new List<GameObject>();        //身体饰品
    public List<GameObject> accessory_Head = new List<GameObject>();	    //头饰品

    List<Material> materialList = new List<Material>();
    List<Transform> boneList = new List<Transform>();
    List<CombineInstance> ciList = new List<CombineInstance>();

    void Awake()
    {
        smr = GetComponent<SkinnedMeshRenderer>();
        // The list includes this transform itself and is captured once, so children added later
        // are never matched.
        allBones = GetComponentsInChildren<Transform>();

        GeneraterSkin(GeneraterType.ALL);

        if(GameManager.gameState == GameState.WaittingRoom || GameManager.gameState == GameState.Playing)
        {
            Destroy(this);
        }
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            GeneraterSkin(GeneraterType.ALL);
        }
    }

    void Reset()
    {
        ciList.Clear();
        materialList.Clear();
        boneList.Clear();
    }

    void GeneraterSkin(GeneraterType type)
    {
        // Clears the three lists so a rebuild does not append to the previous result.
        Reset();

        GetNextSkin(bodyList);
        GetNextSkin(clothingList);
        GetNextSkin(accessory_Body);
        GetNextSkin(accessory_Head);
       

        mesh = new Mesh();
        // With mergeSubMeshes false, the submeshes follow part order, which lines up with
        // materialList; with useMatrices false, the CombineInstance transforms are ignored.
        mesh.CombineMeshes(ciList.ToArray(),false,false );
        smr.sharedMesh = mesh;
        smr.materials = materialList.ToArray();
        smr.bones = boneList.ToArray();
    }

    // 换装
	enum GeneraterType
    {
        ALL,
        EYE,
        FACE,
        HAIR,
        PANT,
        SHOES,
        BODY,
    }

    void GetNextSkin(List<GameObject> list)
    {
        if (list.Count > 0)
        {
            // Only index 0 is used, and an empty list contributes nothing.
            GameObject next = list[0];
            SkinnedMeshRenderer nextSmr = next.GetComponent<SkinnedMeshRenderer>();

          

            if (nextSmr)
            {
                CombineInstance temp = new CombineInstance();
                temp.mesh = nextSmr.sharedMesh; ciList.Add(temp);
                materialList.AddRange(nextSmr.materials);
                GetBone(nextSmr.bones);
            }
            // The part is destroyed even when it had no SkinnedMeshRenderer.
            if(GameManager.gameState == GameState.Playing || GameManager.gameState == GameState.WaittingRoom)
            {
                Destroy(next);
            }
        }
    }
    void GetBone(Transform[] t)
    {
        foreach (Transform temp in t)
        {
            foreach (Transform ALL in allBones)
            {
                // The first child with a matching name is taken; a bone with no match adds nothing
                // to boneList.
                if (ALL.name.Equals(temp.name))
                {
                    boneList.Add(ALL);
                    break;
                }
            }
        }
    }
}
