/*
 * Removes a tree in stages after destroyTree is called. addMaterial gives the renderer a copy of
 * material and fades its alpha to 0 over 15 s. changeLayer moves the object to layer 21 after 2 s,
 * and destroy removes the copy and the object at 15 s.
 */
using UnityEngine;
using DG.Tweening;

public class TreeControl : MonoBehaviour
{

    public float destroyTime = 7f;
    public bool istruck;
    public Material material;
    Color color;

    void Start()
    {

    }


    public void destroyTree()
    {
        Invoke("destroy", 15f);
        print(transform.gameObject.layer);
        Invoke("changeLayer", 2f);
        addMaterial();
    }


    public void destroy()
    {
        // The tree's own material copy from addMaterial goes with it.
        Destroy(GetComponent<MeshRenderer>().material);
        Destroy(transform.gameObject);
    }


    public void addMaterial()
    {
        Material treeMaterial = new Material(material);
        GetComponent<MeshRenderer>().material = treeMaterial;
        color = treeMaterial.GetColor("_Color");
        treeMaterial.DOFade(0f, 15f);
    }


    public void changeLayer()
    {
        transform.gameObject.layer = 21;
    }
}
