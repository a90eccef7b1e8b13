/*
 * Writes an SVG drawing of a map on a 240 by 140 mm page, where the viewBox makes one unit one
 * millimetre. It draws two black frames of 0.5-wide bars, then one filled shape for each map entry
 * with non-zero width. Shape code 0 gives a rectangle, 1 an ellipse and 2 a flat hexagon. Each
 * shape is colored from the entry's three settings bytes and shifted by fixed padding. Like the
 * STL exporter, it runs entirely in the constructor, formats numbers under the invariant culture
 * and restores the previous culture after closing the file.
 */
using System;
using System.Globalization;
using System.Text;
using System.IO;
using UnityEngine;

namespace RallaNix
{
	public class RallaNixExportSVG
	{
		private string header = "<?xml version=\"1.0\" encoding=\"UTF-8\" ?>\n<svg  width=\"240mm\" height=\"140mm\" viewBox=\"0 0 240 140\" xmlns = \"http://www.w3.org/2000/svg\" version=\"1.1\">\n";
		private string footer = "</svg>";

		public RallaNixExportSVG(RallaNixMap map, string path)
    	{
            FileStream fs = File.Create(path);
            // Numbers are written with a point as the decimal separator, whatever the user's culture.
            CultureInfo culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;

            Byte[] content = Encoding.ASCII.GetBytes(header);

   			fs.Write(content, 0, content.Length);
			
			// Offset added to every map x and y before a shape is written.
			float paddingX = 5;
			float paddingY = 4.9f;
			//border
			string borderParts;
			// Outer frame, made of four bars along the page edges. The bottom and right bars sit
			// at 139.5 and 239.5, so their 0.5 width ends flush at 140 and 240.
			borderParts = "<rect x=\""+0+"\" y=\""+0+"\" width=\""+240+"\" height=\""+0.5+"\" fill=\"rgb("+0+","+0+","+0+")\" />" + "\n";
			content = Encoding.ASCII.GetBytes(borderParts);
   			fs.Write(content, 0, content.Length);

			borderParts = "<rect x=\""+0+"\" y=\""+0+"\" width=\""+0.5+"\" height=\""+140+"\" fill=\"rgb("+0+","+0+","+0+")\" />" + "\n";
			content = Encoding.ASCII.GetBytes(borderParts);
   			fs.Write(content, 0, content.Length);

			borderParts = "<rect x=\""+0+"\" y=\""+139.5+"\" width=\""+240+"\" height=\""+0.5+"\" fill=\"rgb("+0+","+0+","+0+")\" />" + "\n";
			content = Encoding.ASCII.GetBytes(borderParts);
   			fs.Write(content, 0, content.Length);
			

			borderParts = "<rect x=\""+239.5+"\" y=\""+0+"\" width=\""+0.5+"\" height=\""+140+"\" fill=\"rgb("+0+","+0+","+0+")\" />" + "\n";
			content = Encoding.ASCII.GetBytes(borderParts);
   			fs.Write(content, 0, content.Length);



			// Inner frame, spanning x 5 to 235 and y 13.3 to 127.1 (13.3 plus 113.8). The bottom
			// and right bars start 0.5 before those ends.
			borderParts = "<rect x=\""+5+"\" y=\""+13.3+"\" width=\""+230+"\" height=\""+0.5+"\" fill=\"rgb("+0+","+0+","+0+")\" />" + "\n";
			content = Encoding.ASCII.GetBytes(borderParts);
   			fs.Write(content, 0, content.Length);

			borderParts = "<rect x=\""+5+"\" y=\""+13.3+"\" width=\""+0.5+"\" height=\""+113.8+"\" fill=\"rgb("+0+","+0+","+0+")\" />" + "\n";
			content = Encoding.ASCII.GetBytes(borderParts);
   			fs.Write(content, 0, content.Length);

			borderParts = "<rect x=\""+5+"\" y=\""+126.6+"\" width=\""+230+"\" height=\""+0.5+"\" fill=\"rgb("+0+","+0+","+0+")\" />" + "\n";
			content = Encoding.ASCII.GetBytes(borderParts);
   			fs.Write(content, 0, content.Length);
			

			borderParts = "<rect x=\""+234.5+"\" y=\""+13.3+"\" width=\""+0.5+"\" height=\""+113.8+"\" fill=\"rgb("+0+","+0+","+0+")\" />" + "\n";
			content = Encoding.ASCII.GetBytes(borderParts);
   			fs.Write(content, 0, content.Length);
            // iterate through all pads
            for (int x = 0; x < map.GetMapValues().positions.GetLength(0); x++)
            {
            	// Reset on each pass, so an entry whose shape code is not 0, 1 or 2 writes an
            	// empty string and adds nothing to the file.
            	string pixelSVG = string.Empty;
            	float[,] pos = map.GetMapValues().positions;
            	byte[,] set = map.GetMapValues().settings;
            	if(pos[x,2] != 0)
                {   
	                if(set[x,0] == 0)
	                {
	    				// The fill color is rgb built from settings columns 1 to 3; each is a
	    				// byte, so every channel stays within 0 to 255.
	    				pixelSVG = "<rect x=\"" + (pos[x,0] + paddingX) + "\" y=\"" + (pos[x,1] + paddingY) + "\" width=\"" + pos[x,2] + "\" height=\"" + pos[x,3] + "\" fill=\"rgb("+ set[x,1] + ","+ set[x,2]+ "," + set[x,3] + ")\" />" + "\n";
	                }
	                else if(set[x,0] == 1)
	                {
                       // Ellipse center is the box corner plus half its size; a 20 by 10 box at 0,
                       // 0 gives center 15, 9.9 and radii 10, 5.
                       pixelSVG = "<ellipse cx=\"" + (pos[x,0] + paddingX +(pos[x,2]/2f)) + "\" cy=\"" + (pos[x,1] + paddingY + (pos[x,3]/2f)) + "\" rx=\"" + (pos[x,2]/2f)+ "\" ry=\"" + (pos[x,3]/2f) + "\" fill=\"rgb(" + set[x,1] + "," + set[x,2]+ "," + set[x,3] + ")\"/>" + "\n";
		            }
		            else if (set[x,0] == 2)
		            {
		            	// The six corners run left middle, top at a quarter and at three quarters
		            	// of the width, right middle, then bottom at three quarters and at a
		            	// quarter. Example: a 20 by 10 box at 0, 0 gives 5 9.9, 10 4.9, 20 4.9, 25
		            	// 9.9, 20 14.9, 10 14.9.
		            	pixelSVG ="<polygon points=\"" + (pos[x,0] + paddingX) + " " + (pos[x,1] + 0.5f*pos[x,3] + paddingY) +" " + (pos[x,0]+0.25f*pos[x,2] + paddingX)+ " " + (pos[x,1] + paddingY)+ " " + (pos[x,0]+0.75f*pos[x,2] + paddingX)+ " " + (pos[x,1] + paddingY)+ " " + (pos[x,0] +pos[x,2] + paddingX)+ " " + (pos[x,1] + 0.5f*pos[x,3] + paddingY)+ " " + (pos[x,0]+0.75f*pos[x,2] + paddingX)+ " " + (pos[x,1] + pos[x,3]+ paddingY)+ " " + (pos[x,0]+0.25f*pos[x,2]+ paddingX)+ " " + (pos[x,1] + pos[x,3] + paddingY)+ " \" fill=\"rgb("+ set[x,1]+ ","+ set[x,2]+ "," + set[x,3] + ")\"/>" + "\n";

		            }
	                content = Encoding.ASCII.GetBytes(pixelSVG);
	    			fs.Write(content, 0, content.Length);
	            }
            }

            content = Encoding.ASCII.GetBytes(footer);
   			fs.Write(content, 0, content.Length);

            fs.Close();
            CultureInfo.CurrentCulture = culture;
		}
	}
}
