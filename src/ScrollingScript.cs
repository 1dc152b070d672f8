/*
 * Moves this object each frame, can drag the "BackCamera" along with it, and can loop its rendered
 * children as an endless strip. Start gathers the children sorted by x, gives them one shared
 * scale and lines them up edge to edge. Update then moves the leftmost part past the right end
 * once the camera no longer sees it. When column is set, createColumn spawns a column and a bonus
 * ahead of the camera and schedules itself again.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;



public class ScrollingScript : MonoBehaviour
{
		
		public Vector2 speed = new Vector2 (10, 10);
		public Vector2 direction = new Vector2 (0, 1);
		public bool isback = true;
		public bool isLinkedToCamera = false;
		public bool isLooping = false;
		private List<Transform> backgroundPart;
		public GameObject column;
		public GameObject bonus;


		
		public virtual void Start ()
		{	
				if (this.isLooping) {
						backgroundPart = new List<Transform> ();
						for (int i=0; i<this.transform.childCount; i++) {
							

								Transform child = this.transform.GetChild (i);

								if (child.GetComponent<Renderer> () != null) {
									
										backgroundPart.Add (child);
								}
							
						}
							
						// The list must stay in left-to-right order, because Update treats the
						// first entry as leftmost and the last as rightmost.
						backgroundPart = backgroundPart.OrderBy (t => t.position.x).ToList();
						MSprite sprite;
						if(isback){
							sprite= backgroundPart[0].GetComponent<MSprite>();
							sprite.scaleY= sprite.scaleX=1;
							// Using the larger ratio makes the sprite cover the whole view: a
							// 20x10 view and a 10x10 sprite give Max(2, 1) = 2.
							sprite.scaleY= sprite.scaleX=Mathf.Max( MApplication.instance.worldViewArea.width/sprite.width,MApplication.instance.worldViewArea.height/sprite.height);
							sprite.x=MApplication.instance.worldViewArea.x+MApplication.instance.worldViewArea.width/2;
							sprite.y=MApplication.instance.worldViewArea.y+MApplication.instance.worldViewArea.height/2;
							sprite.alpha=1;}





						for (int i=0; i<backgroundPart.Count; i++) {
						MSprite part=backgroundPart[i].GetComponent<MSprite>();
						float resultScale=backgroundPart[0].GetComponent<MSprite>().scaleX;//默认MSprite要scalex和Y为一样的。
						backgroundPart[i].GetComponent<MSprite>().scaleY=resultScale;
						part.scaleX=resultScale;
					}
					// Each pass places the next part at this part's x plus its bounds width, so
					// the loop stops one short of the end.
					for (int i=0; i<backgroundPart.Count-1; i++) {

						Transform child=backgroundPart[i];
						Vector3 position=child.transform.position;
						Vector3 size=child.renderer.bounds.max-child.renderer.bounds.min;

						backgroundPart[i+1].position=new Vector3(position.x+size.x,child.position.y,backgroundPart[0].position.z);


					}




				}
				if(column!=null){createColumn();}
		}

			private void createColumn(){
		// Spawn x is camera x + 16. At level 0 the limit is 48, so spawning stops once the camera
		// reaches x 32, and returning here also ends the Invoke chain.
		if(Camera.main.transform.position.x+16>=(MApplication.instance.currentLevel+1)*54-6){return;}
					GameObject newColumn=Instantiate(column) as GameObject;
						GameObject newBonus=Instantiate(bonus) as GameObject;
					Destroy(newColumn,20);
					Destroy(newBonus,20);
					newColumn.transform.position=new Vector3(Camera.main.transform.position.x+16,Random.RandomRange(0,MApplication.instance.worldViewArea.height/3),0);
					newBonus.transform.position=new Vector3(Camera.main.transform.position.x+16+Random.RandomRange(2,5),Random.RandomRange(0,MApplication.instance.worldViewArea.height/3),0);
		                        // Level 3 gives 7 seconds. From level 9 on, the delay is set to 1.
		                        int delay=10-MApplication.instance.currentLevel;
									if(delay<2){delay=1;}

					Invoke("createColumn",delay);
			}



		public virtual void Update ()
		{	
			// Horizontal speed comes from PlayerScript.speed, not speed.x.
			Vector3 movement = new Vector3 (PlayerScript.speed * direction.x , speed.y * direction.y, 0);
				movement *= Time.deltaTime;
				
				transform.Translate (movement,Space.Self);

				if (this.isLinkedToCamera) {
				
						GameObject.Find ("BackCamera").GetComponent<Camera> ().transform.Translate (movement);

				}


				if (this.isLooping) {
						Transform firstChild = backgroundPart.FirstOrDefault ();

						if (firstChild != null) {
								if (!firstChild.GetComponent<Renderer>().IsVisibleFrom (GameObject.Find ("BackCamera").GetComponent<Camera> ())) {
										Transform lastChild = backgroundPart.LastOrDefault ();
					
										Vector3 lastPosition = lastChild.transform.position;
										Vector3 lastSize = (lastChild.renderer.bounds.max - lastChild.renderer.bounds.min);
					
										firstChild.position = new Vector3 (lastPosition.x + lastSize.x, firstChild.position.y, backgroundPart [1].position.z);
					
										// Moving the recycled part to the end keeps the list in x
										// order for the next check.
										backgroundPart.Remove (firstChild);
										backgroundPart.Add (firstChild);
								}
						}
				}
		}




}
