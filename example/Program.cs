// The start: plays the Unity player's part from the Menu scene and reads typed commands, one a line.
using System;
using System.Linq;
using UnityEngine;

Host.start("Menu");
string line;
// Stops when input ends or when Application.Quit has set Engine.quit.
while(!Engine.quit&&(line=Console.ReadLine())!=null){
	string[] words=line.Split(' ',StringSplitOptions.RemoveEmptyEntries);
	try{
		switch(words.FirstOrDefault()){
		case null: break;
		case "click":
			// The optional third word picks the Nth object of that name, counting from zero.
			GameObject target=Host.find(words[1],words.Length>2?int.Parse(words[2]):0);
			if(target==null){ Console.WriteLine("no object named "+words[1]); }
			else{ Host.click(target); }
			break;
		// Escape counts for one frame only, since each frame clears Input.keys after Update.
		case "back": Input.keys.Add(KeyCode.Escape); Host.step(1); break;
		// Seconds become frames at 60 a second, so wait 1.5 runs 90 frames.
		case "wait": Host.step((int)(float.Parse(words[1])*60)); break;
		// One frame lets the scene's Update notice the new size and call OnResize.
		case "resize": Screen.width=int.Parse(words[1]); Screen.height=int.Parse(words[2]); Host.step(1); break;
		case "show":
			foreach(GameObject g in Engine.scene){
				Renderer r=g.GetComponent<Renderer>();
				tk2dTextMesh text=g.GetComponent<tk2dTextMesh>();
				Console.WriteLine(g.name+" "+g.transform.position+" scale "+g.transform.localScale+(r!=null?" alpha "+r.color.a:"")+(text!=null?" text "+text.text:""));
			}
			break;
		case "quit": return;
		default: Console.WriteLine("unknown command: "+words[0]); break;
		}
	}
	catch(Exception e) when (e is FormatException||e is IndexOutOfRangeException){
		Console.WriteLine("usage: click NAME [N] | back | wait SECONDS | resize WIDTH HEIGHT | show | quit");
	}
}
if(Engine.quit){ Console.WriteLine("Application.Quit"); }
