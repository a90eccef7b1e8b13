/*
 * Writes an ASCII STL model of a map: a flat base plate 0.8 units thick, then a raised pad 0.5
 * units tall on that plate for every map entry with non-zero width. Each face is added as two
 * triangles. One list gets three normal floats per triangle and another gets nine vertex floats
 * per triangle, and a final loop pairs them into facet records. The whole export runs in the
 * constructor. It creates the file, switches the current culture to invariant for number
 * formatting and restores it after the file is closed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.IO;
using UnityEngine;

namespace RallaNix
{
	public class RallaNixExportSTL
	{

     	private string header = "solid pixel \n";
    	private string footer = "endsolid";
        public RallaNixExportSTL(RallaNixMap map, string path)
    	{
            FileStream fs = File.Create(path);
            // Numbers are written with a point as the decimal separator, whatever the user's culture.
            CultureInfo culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;

            Byte[] content = Encoding.ASCII.GetBytes(header);

   			fs.Write(content, 0, content.Length);

            // Holds 3 floats per triangle while position holds 9 per triangle (three vertices), so
            // the two lists must grow in step or the writer loop pairs normals with the wrong
            // vertices.
            List<float> normal = new List<float>();
            List<float> position = new List<float>();

            // Base plate outline. Here the inner start/end values equal the border values, so the
            // plate's four walls come out vertical even though the same face code as the pads is
            // used.
            float xStart = -0.8f;
            float yStart = 121.9f;
            float xEnd = 230.8f;
            float yEnd = 8.1f;

            float xBorderMin = -0.8f;
            float yBorderMin = 121.9f;
            float xBorderMax = 230.8f;
            float yBorderMax = 8.1f;

            float zBottom = 0f;
            float zTop = zBottom + 0.8f;

            // Both are the cosine and sine of 45 degrees, about 0.7071, and are used to tilt wall
            // normals halfway between horizontal and straight up.
            float cos = Mathf.Cos(Mathf.Atan2(1, 1));
            float sin  = Mathf.Sin(Mathf.Atan2(1, 1));
			//back
			normal.AddRange(new List<float>{0f,0f,1f,0f,0f,1f});
			// Each face is a quad split along a diagonal into two triangles that share their first
			// vertex.
			position.AddRange(new List<float>{xStart,yStart,zTop,xEnd,yStart,zTop,xEnd,yEnd,zTop});
			position.AddRange(new List<float>{xStart,yStart,zTop,xEnd,yEnd,zTop,xStart,yEnd,zTop});

			//bottom
			normal.AddRange(new List<float>{0,0,-1,0,0,-1});
			position.AddRange(new List<float>{xBorderMin,yBorderMin,zBottom,xBorderMax,yBorderMax,zBottom,xBorderMax,yBorderMin,zBottom});
			position.AddRange(new List<float>{xBorderMin,yBorderMin,zBottom,xBorderMin,yBorderMax,zBottom,xBorderMax,yBorderMax,zBottom});
			
			//right 
			normal.AddRange(new List<float>{0,-sin,cos,0,-sin,cos});
			// Each wall joins one border edge at zBottom to the matching inner edge at zTop.
			position.AddRange(new List<float>{xBorderMin,yBorderMin,zBottom,xBorderMax,yBorderMin,zBottom,xEnd,yStart,zTop});
			position.AddRange(new List<float>{xBorderMin,yBorderMin,zBottom,xEnd,yStart,zTop,xStart,yStart,zTop});

			//left
			normal.AddRange(new List<float>{0,sin,cos,0,sin,cos});
			position.AddRange(new List<float>{xBorderMin,yBorderMax,zBottom,xEnd,yEnd,zTop,xBorderMax,yBorderMax,zBottom});
			position.AddRange(new List<float>{xBorderMin,yBorderMax,zBottom,xStart,yEnd,zTop,xEnd,yEnd,zTop});

			//top
			normal.AddRange(new List<float>{-sin,0,cos,-sin,0,cos});
			position.AddRange(new List<float>{xBorderMin,yBorderMin,zBottom,xStart,yEnd,zTop,xBorderMin,yBorderMax,zBottom});
			position.AddRange(new List<float>{xBorderMin,yBorderMin,zBottom,xStart,yStart,zTop,xStart,yEnd,zTop});

			//bottom
			normal.AddRange(new List<float>{sin,0,cos,sin,0,cos});
			position.AddRange(new List<float>{xBorderMax,yBorderMin,zBottom,xBorderMax,yBorderMax,zBottom,xEnd,yEnd,zTop});
			position.AddRange(new List<float>{xBorderMax,yBorderMin,zBottom,xEnd,yEnd,zTop,xEnd,yStart,zTop});

            	// iterate through all pads
            for (int x = 0; x < map.GetMapValues().positions.GetLength(0); x++)
            {
            	// Column 0 of pos is x, 1 is y, 2 is width and 3 is height; column 0 of set picks
            	// the shape, and entries with width 0 are skipped.
            	float[,] pos = map.GetMapValues().positions;
            	byte[,] set = map.GetMapValues().settings;
				if(pos[x,2] != 0)
                {   
                    if(set[x,0] == 0)
                    {
						xStart = pos[x,0] + 1;
						// Map y is flipped against 130, and the top face is inset 1 unit on each
						// side. Example: x 10, y 20, width 30, height 10 gives a top of x 11 to 39
						// and y 109 to 101, and a border of x 10 to 40 and y 110 to 100.
						yStart = 130f - (pos[x,1] + 1);
						xEnd = pos[x,0] + pos[x,2] - 1;
						yEnd = 130f - (pos[x,1] + pos[x,3] - 1);

						xBorderMin =  pos[x,0];
						yBorderMin = 130f  - pos[x,1];
						xBorderMax = pos[x,0]+ pos[x,2];
						yBorderMax = 130f - (pos[x,1]+ pos[x,3]);

						// Pads start at 0.8, the top of the base plate, and rise 0.5 from there.
						zBottom = 0.8f;
						zTop = zBottom + 0.5f;

						cos = Mathf.Cos(Mathf.Atan2(1, 1));
						sin = Mathf.Sin(Mathf.Atan2(1, 1));

						//back
						normal.AddRange(new List<float>{0f,0f,1f,0f,0f,1f});
						position.AddRange(new List<float>{xStart,yStart,zTop,xEnd,yStart,zTop,xEnd,yEnd,zTop});
						position.AddRange(new List<float>{xStart,yStart,zTop,xEnd,yEnd,zTop,xStart,yEnd,zTop});
						//bottom
						normal.AddRange(new List<float>{0,0,-1,0,0,-1});
						position.AddRange(new List<float>{xBorderMin,yBorderMin,zBottom,xBorderMax,yBorderMax,zBottom,xBorderMax,yBorderMin,zBottom});
						position.AddRange(new List<float>{xBorderMin,yBorderMin,zBottom,xBorderMin,yBorderMax,zBottom,xBorderMax,yBorderMax,zBottom});
						
						//right 
						normal.AddRange(new List<float>{0,-sin,cos,0,-sin,cos});
						position.AddRange(new List<float>{xBorderMin,yBorderMin,zBottom,xBorderMax,yBorderMin,zBottom,xEnd,yStart,zTop});
						position.AddRange(new List<float>{xBorderMin,yBorderMin,zBottom,xEnd,yStart,zTop,xStart,yStart,zTop});

						//left
						normal.AddRange(new List<float>{0,sin,cos,0,sin,cos});
						position.AddRange(new List<float>{xBorderMin,yBorderMax,zBottom,xEnd,yEnd,zTop,xBorderMax,yBorderMax,zBottom});
						position.AddRange(new List<float>{xBorderMin,yBorderMax,zBottom,xStart,yEnd,zTop,xEnd,yEnd,zTop});

						//top
						normal.AddRange(new List<float>{-sin,0,cos,-sin,0,cos});
						position.AddRange(new List<float>{xBorderMin,yBorderMin,zBottom,xStart,yEnd,zTop,xBorderMin,yBorderMax,zBottom});
						position.AddRange(new List<float>{xBorderMin,yBorderMin,zBottom,xStart,yStart,zTop,xStart,yEnd,zTop});

						//bottom
						normal.AddRange(new List<float>{sin,0,cos,sin,0,cos});
						position.AddRange(new List<float>{xBorderMax,yBorderMin,zBottom,xBorderMax,yBorderMax,zBottom,xEnd,yEnd,zTop});
						position.AddRange(new List<float>{xBorderMax,yBorderMin,zBottom,xEnd,yEnd,zTop,xEnd,yStart,zTop});
                    }
                    else
                    {
                        // Any shape code other than 0 is built here as a ring of wedge segments
                        // around the box center. Code 2 uses 6 segments, giving a hexagon with
                        // corners at its left and right; every other code uses 128.
                        float xCenter = pos[x,0] + (pos[x,2]/2f);
                        float yCenter = 130- pos[x,1] - (pos[x,3]/2f);
                        float xRad = pos[x,2]/2;
                        float yRad = pos[x,3]/2;

						float zCenter = 0.8f;
						float zTop2 = zCenter + 0.5f;

						float PI2 = 2 * Mathf.PI;
						float amount = 128;
						if(set[x,0] == 2)
						{
						 amount = 6;
						}
						float StepAngle = PI2 / amount;

						cos = Mathf.Cos(Mathf.Atan2(1, 1));
						sin = Mathf.Sin(Mathf.Atan2(1, 1));

                        for(int i = 0; i < amount; ++i)
                        {
                            // Angles start near pi, so the first vertex lies at the left of the
                            // shape. The inner top ring uses radii shrunk by 1 to match the 1-unit
                            // inset of rectangular pads, and xStart to yEnd are reused here as
                            // outer ring points.
                            float angle1 = (StepAngle*i) + 3.14159f;
                            float angle2 = (StepAngle*(i+1)) + 3.14159f;
                            
                            float xTop1 = xCenter + (xRad - 1) * Mathf.Cos(angle1);
                            float yTop1 = yCenter + (yRad - 1) * Mathf.Sin(angle1);
                            float xTop2 = xCenter + (xRad - 1) * Mathf.Cos(angle2);
                            float yTop2 = yCenter + (yRad - 1) * Mathf.Sin(angle2);

                            xStart = xCenter + (xRad) * Mathf.Cos(angle1);
                            yStart = yCenter + (yRad) * Mathf.Sin(angle1);
                            xEnd = xCenter + (xRad) * Mathf.Cos(angle2);
                            yEnd = yCenter + (yRad) * Mathf.Sin(angle2);



							//back
							normal.AddRange(new List<float>{0f,0f,1f,0f,0f,-1f});
							position.AddRange(new List<float>{xTop1,yTop1,zTop2,xCenter,yCenter,zTop2,xTop2,yTop2,zTop2});
							position.AddRange(new List<float>{xEnd,yEnd,zCenter,xCenter,yCenter,zCenter,xStart,yStart,zCenter});
							//side
							normal.AddRange(new List<float>{Mathf.Cos(angle1)*sin,Mathf.Sin(angle1)*sin,cos,Mathf.Cos(angle1)*sin,Mathf.Sin(angle1)*sin,cos});
							position.AddRange(new List<float>{xStart,yStart,zCenter,xTop1,yTop1,zTop2,xEnd,yEnd,zCenter});
							position.AddRange(new List<float>{xEnd,yEnd,zCenter,xTop1,yTop1,zTop2,xTop2,yTop2,zTop2});
						}
                    }
				}
            }

	     	// index1 walks normals 3 at a time and index2 walks positions 9 at a time, so each
	     	// pass emits one triangle. Because normal.Count is a multiple of 3, the Count-1 bound
	     	// stops right after the last triangle.
	     	int index1 = 0;
        	int index2 = 0;
            while(index1 < normal.Count-1)
            {
                string facet = string.Empty;
                // Floats are concatenated with the invariant culture set above.
                facet += ("facet normal " + normal[index1++] + " " + normal[index1++] + " " + normal[index1++] + " \n");
                facet += ("outer loop \n");
                facet += ("vertex " + position[index2++] + " " + position[index2++] + " " + position[index2++] + " \n");
                facet += ("vertex " + position[index2++] + " " + position[index2++] + " " + position[index2++] + " \n");
                facet += ("vertex " + position[index2++] + " " + position[index2++] + " " + position[index2++] + " \n");
                facet += ("endloop \n");
                facet += ("endfacet \n");

                // Each facet is encoded and written as soon as it is built.
                content = Encoding.ASCII.GetBytes(facet);
                fs.Write(content, 0, content.Length);
            }
           
            content = Encoding.ASCII.GetBytes(footer);
            fs.Write(content, 0, content.Length);

            fs.Close();
            // Restores the culture saved at the start, after the file is closed.
            CultureInfo.CurrentCulture = culture;
    	}
	}
}
