/*
 * Turns the chain of child transforms under this object into a flat trigger polygon. A node
 * collider supplies a sibling index and a collision point. BuildMesh collects child positions from
 * the first child up to that index, triangulates them, and spawns an object with a renderer, a
 * convex trigger collider and a DestructorBehaviour wired to this object's SnakeController and
 * color. BuildSecondMeshIfThereisTwoCross builds a different outline around the stored collision
 * point and fans it into triangles. Both call RefreshList first to rebuild the child list and
 * clear verts.
 */
using System.Collections.Generic;
using UnityEngine;

public class ExampleMesh : MonoBehaviour
{

    /// <summary>
    /// Sibling index of the node that was hit; BuildMesh takes children up to and including it.
    /// </summary>
    public int IndexOfTheCollidedObjectFirstCol;
    public Vector3 StoredCollisionPoint;
    public Vector3 StoredCollisionPoint2;
    public Vector3 StoredCollisionPoint3;

    public List<GameObject> list = new List<GameObject>();
    private Mesh mesh;
   

    /// <summary>
    /// Outline points, cleared by RefreshList and filled by the mesh builders.
    /// </summary>
    public List<Vector3> verts = new List<Vector3>();

   

    public GameObject cam;


    private MeshRenderer _renderer;
    public Material ThisDestructColor;

    void Start()
    {
        
    }

    void Update()
    {
        
    }



    public void RefreshList()
    {
        list.Clear();
        verts.Clear();
        
        foreach (Transform child in transform)
        {
            list.Add(child.gameObject);

        }
    }

    public void BuildMesh()
    {

        GameObject poly1 = new GameObject("Mesh");
        poly1.AddComponent<MeshFilter>();

        RefreshList();

        
        // The bound is inclusive, so index 3 gives four outline points, children 0 through 3.
        for (int i = 0; i <= IndexOfTheCollidedObjectFirstCol; i++)
        {
            // X and Z are world coordinates but Y is the local height; the spawned object's own
            // height is set to this object's afterward.
            verts.Add(new Vector3(list[i].transform.position.x, list[i].transform.localPosition.y, list[i].transform.position.z));
        }

        poly1.GetComponent<MeshFilter>().sharedMesh = Triangulate(verts);
        poly1.AddComponent<MeshRenderer>();
        poly1.GetComponent<MeshRenderer>().material = ThisDestructColor;
        poly1.AddComponent<MeshCollider>();
        poly1.GetComponent<MeshCollider>().convex = true;
        poly1.GetComponent<MeshCollider>().isTrigger = true;


        // Only the height of the new object changes. It stays at world X and Z zero, so the world
        // X and Z stored in the vertices land where the children were.
        poly1.transform.position = new Vector3(poly1.transform.position.x, transform.position.y, poly1.transform.position.z);
        poly1.AddComponent<DestructorBehaviour>();
        // The explosion prefab is read from the QDGlobal on cam, so cam must be assigned before a
        // mesh is built.
        poly1.GetComponent<DestructorBehaviour>().explosionparticle = cam.GetComponent<QDGlobal>().explosionColor;
        poly1.GetComponent<DestructorBehaviour>().controller = GetComponent<SnakeController>();
        poly1.GetComponent<DestructorBehaviour>().texture = new Texture2D(1, 1);
        // The color and controller come from a SnakeController, which must sit on this same
        // object.
        poly1.GetComponent<DestructorBehaviour>().color = GetComponent<SnakeController>().Mat.col;
    }

    public Mesh Triangulate(List<Vector3> points)
    {
        Mesh mesh = new Mesh();
        mesh.name = "Generated Poly";
        List<Vector3> newVerticies = new List<Vector3>();
        List<int> newTriangles = new List<int>();

        // MeshUtils.TriangulatePoly returns the vertex and index lists through the ref arguments.
        MeshUtils.TriangulatePoly(points, 1, ref newVerticies, ref newTriangles);

        mesh.vertices = newVerticies.ToArray();
        mesh.triangles = newTriangles.ToArray();

        mesh.RecalculateNormals();

        return mesh;
    }

    public void BuildSecondMeshIfThereisTwoCross()
    {
        GameObject poly1 = new GameObject("Mesh");
        poly1.AddComponent<MeshFilter>();

        RefreshList();

        // MinDistance holds the previous child's distance. A child is added while distances keep
        // falling. When distance rises again within 3 units, the last added point becomes the
        // collision point and the pass stops. For example, distances 10, 6, 2, 2.5 add children 0
        // to 2, then replace child 2's point.
        float MinDistance = 100000000f;


        for (int i = 0; i < list.Count; i++)
        {
            float dist = Vector3.Distance(list[i].transform.position, StoredCollisionPoint);
            if (MinDistance<dist)
            {
                if (dist < 3)
                {
                    verts.RemoveAt(verts.Count - 1);
                    verts.Add(StoredCollisionPoint);
                    break;

                    
                }

            }
            else 
            {
                Debug.Log("point from head and back");
                verts.Add(new Vector3(list[i].transform.position.x, list[i].transform.localPosition.y, list[i].transform.position.z));
               
            }

            MinDistance = dist;
        }
        MinDistance = 100000000f;
        List<Vector3> Savedvertslis = new List<Vector3>();
        // The second pass walks back from the collided index to child 1, leaving out child 0. It
        // saves points under the same falling-distance rule. On a rise within 3 units it drops the
        // last saved point and appends the collision point straight to verts.
        for (int i = IndexOfTheCollidedObjectFirstCol; i > 0; i--)
        {
            float dist = Vector3.Distance(list[i].transform.position, StoredCollisionPoint);
            if (MinDistance < dist)
            {
                if (dist < 3)
                {
                    Savedvertslis.RemoveAt(Savedvertslis.Count - 1);
                    verts.Add(StoredCollisionPoint);
                    break;
                }

            }
            else
            {
                Savedvertslis.Add(new Vector3(list[i].transform.position.x, list[i].transform.localPosition.y, list[i].transform.position.z));

            }
            MinDistance = dist;
        }

         // Saved points are appended in reverse, which puts them back in child order. The loop
         // stops above index 1, so the first two saved points, those nearest the collided index,
         // are left out.
         for (int i = Savedvertslis.Count - 1; i > 1; i--)
         {
             Debug.Log("point from collistion node ");
             verts.Add(Savedvertslis[i]);
         }

        mesh = new Mesh();
        mesh.name = "Genderated Poly";

        // Vertices are copied into the mesh here, before the fan loop below shrinks verts down to
        // two entries.
        mesh.vertices = verts.ToArray();




        List<int> newtriangles = new List<int>();

        // Fans from vertex 0: each step adds triangle (0, n-1, n-2) and its reverse winding so
        // both faces show, then drops the last vertex. Five vertices give (0,4,3), (0,3,2) and
        // (0,2,1), which is six triangles in all.
        while (verts.Count > 2)
        {
            newtriangles.Add(0);
            newtriangles.Add(verts.Count - 1);
            newtriangles.Add(verts.Count - 2);

            newtriangles.Add(verts.Count - 2);
            newtriangles.Add(verts.Count - 1);
            newtriangles.Add(0);
            verts.RemoveAt(verts.Count - 1);

        }



        mesh.triangles = newtriangles.ToArray();
        mesh.RecalculateNormals();

        poly1.GetComponent<MeshFilter>().sharedMesh = mesh;
        poly1.AddComponent<MeshRenderer>();
        poly1.GetComponent<MeshRenderer>().material = ThisDestructColor;
        poly1.AddComponent<MeshCollider>();
        poly1.GetComponent<MeshCollider>().convex = true;
        poly1.GetComponent<MeshCollider>().isTrigger = true;


        poly1.transform.position = new Vector3(poly1.transform.position.x, transform.position.y, poly1.transform.position.z);
        poly1.AddComponent<DestructorBehaviour>();
        poly1.GetComponent<DestructorBehaviour>().explosionparticle = cam.GetComponent<QDGlobal>().explosionColor;
        poly1.GetComponent<DestructorBehaviour>().controller = GetComponent<SnakeController>();
        poly1.GetComponent<DestructorBehaviour>().texture = new Texture2D(1, 1);
        poly1.GetComponent<DestructorBehaviour>().color = GetComponent<SnakeController>().Mat.col;


    }
}
