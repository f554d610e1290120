/*
 * Widens UI text spacing by shifting each character's quad right by _textSpacing times its
 * character index.
 */
using System.Collections.Generic;
using UnityEngine;


 [AddComponentMenu("UI/Effects/TextSpacing")]
    public class TextSpacing: UnityEngine.UI.BaseMeshEffect
    {
        public float _textSpacing = 1f;

        public override void ModifyMesh(UnityEngine.UI.VertexHelper vh)
        {
            if (!IsActive() || vh.currentVertCount == 0)
            {
                return;
            }
            List<UIVertex> vertexList = new List<UIVertex>();
            // The stream lists 6 vertices per character, two triangles in the order 0,1,2,2,3,0.
            // The helper itself stores 4 vertices per character.
            vh.GetUIVertexStream(vertexList);

            int count = vh.currentIndexCount;

            // Starting at 6 leaves the first character in place.
            for (int i = 6; i < count; i++)
            {
                UIVertex uiVertex = vertexList[i];
                uiVertex.position += new Vector3(_textSpacing * (i / 6), 0, 0);
                vertexList[i] = uiVertex;

                // Stream slots 0 to 2 map straight onto quad vertices. For example, i = 7 is
                // character 1, vertex 1*4+1 = 5, shifted by _textSpacing * 1.
                if (i % 6 <= 2)
                {
                    vh.SetUIVertex(uiVertex, i / 6 * 4 + i % 6);
                }
                // Slot 4 is quad vertex 3. Slots 3 and 5 repeat vertices 2 and 0 and are skipped.
                // For example, i = 10 writes vertex 1*4+4-1 = 7.
                if (i % 6 == 4)
                {
                    vh.SetUIVertex(uiVertex, i / 6 * 4 + i % 6 - 1);
                }
            }
        }
}
