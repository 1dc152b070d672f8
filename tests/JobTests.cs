/*
 * Runs the game's scenes end to end through Host. The constructor also sets a 1280x720 screen and
 * clears state that Engine.reset leaves alone: the current level and two MButton statics. Each
 * test starts a scene and feeds clicks, touches, keys or a screen size. It then steps frames at 60
 * a second and checks scene objects, profile values, audio and particle flags, or
 * Application.loadedLevelName.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization=true)]

// The engine stand-in is static: these run one at a time, each on a fresh engine and storage folder.
public class JobTests {
	BaseProfile profile=MApplication.instance.profile;

	public JobTests(){
		// A new random folder means PlayerPrefs starts with no file, because Engine.reset only
		// drops the in-memory copy.
		Application.persistentDataPath=Path.Combine(Path.GetTempPath(),Path.GetRandomFileName());
		Screen.width=1280;
		Screen.height=720;
		MButton.button=null;
		MButton.mapForTouch.Clear();
		MApplication.instance.currentLevel=0;
		Engine.reset();
	}
	static GameObject[] all(string name){ return Engine.scene.Where(g=>g.name==name).ToArray(); }
	static Vector2 screenPoint(GameObject g){ return Camera.main.WorldToScreenPoint(g.transform.position); }
	/// <summary>
	/// The touch exists for one frame, then a frame with no touches follows so that it is not seen
	/// twice.
	/// </summary>
	static void touch(GameObject on, TouchPhase phase){
		Input.touches=new[]{new Touch{fingerId=1,position=screenPoint(on),phase=phase}};
		Host.step(1);
		Input.touches=new Touch[0];
		Host.step(1);
	}

	[Fact]
	public void profile_stores_defaults_keeps_the_best_and_survives_a_restart(){
		Assert.True(profile.isSound&&profile.isMusic);
		Assert.Equal((1f,1f,1,1),(profile.soundVolume,profile.musicVolume,profile.level,profile.levels));
		Assert.Equal((0,0,0,0f,0),(profile.rating,profile.score,profile.gold,profile.maxtime,profile.getStars(7)));
		profile.setStars(0,3);
		profile.setStars(0,2);
		profile.levels=3;
		profile.levels=2;
		profile.gold=9;
		// Reset drops the in-memory prefs, so the reads below come from the saved file, as after a
		// restart.
		Engine.reset();
		Assert.True(PlayerPrefs.HasKey("isSound")&&PlayerPrefs.HasKey("maxtime")&&PlayerPrefs.HasKey("level7"));
		// Stars keep the best of 3 and 2. levels reads one more than the highest value set: 3 then
		// 2 gives 4, and setting 4 below gives 5.
		Assert.Equal((3,4,9),(profile.getStars(0),profile.levels,profile.gold));
		profile.levels=4;
		Assert.Equal(5,profile.levels);
	}

	[Fact]
	public void menu_buttons_load_their_scenes_and_back_quits(){
		Host.start("Menu");
		Host.click(Host.find("PlayBtn"));
		Assert.Equal("Levels",Application.loadedLevelName);
		Host.start("Menu");
		Host.click(Host.find("SettingsBtn"));
		Assert.Equal("Settings",Application.loadedLevelName);
		Host.start("Menu");
		Input.keys.Add(KeyCode.Escape);
		Host.step(1);
		Assert.True(Engine.quit);
	}

	[Fact]
	public void music_plays_once_and_outlives_scene_loads(){
		profile.musicVolume=0.5f;
		Host.start("Menu");
		AudioSource music=Host.find("Music").GetComponent<AudioSource>();
		Assert.True(music.isPlaying&&music.loop);
		Assert.Equal(0.5f,music.volume);
		Host.click(Host.find("PlayBtn"));
		Host.click(Host.find("BackBtn"));
		Assert.Equal("Menu",Application.loadedLevelName);
		// Going to Levels and back leaves this same object as the only Music, with no second copy.
		Assert.Equal(new[]{music.gameObject},all("Music"));
	}

	[Fact]
	public void level_select_lays_out_labels_and_plays_a_tile(){
		profile.setStars(1,2);
		Host.start("Levels");
		GameObject[] tiles=all("tile(Clone)");
		Assert.Equal(16,tiles.Length);
		Assert.Null(Host.find("tile"));
		tk2dTextMesh[] labels=tiles.Select(t=>(tk2dTextMesh)t.GetComponentInChildren(typeof(tk2dTextMesh))).ToArray();
		Assert.Equal(new[]{"Easy","Normal","Hard"},labels.Take(3).Select(l=>l.text));
		Assert.Equal(new Color(1,1,0),labels[1].color);
		// Child 0 is the label, so children 1 to 3 are the stars; level 1 has 2 stars, which gives
		// alphas 1, 1 and 0.
		Assert.Equal(new[]{1f,1f,0f},Enumerable.Range(1,3).Select(i=>tiles[1].transform.GetChild(i).GetComponent<MSprite>().alpha));
		Assert.All(tiles,t=>Assert.Equal(0.8f,t.transform.localScale.x,3));
		Assert.All(tiles.Skip(3),t=>Assert.Equal(0.5f,t.GetComponent<MButton>().alpha));
		Assert.True(tiles[1].transform.position.x>tiles[0].transform.position.x&&tiles[4].transform.position.y<tiles[0].transform.position.y);
		AudioSource down=Host.find("DownSnd").GetComponent<AudioSource>(), up=Host.find("UpSnd").GetComponent<AudioSource>();
		// Tile 5 is dimmed to alpha 0.5, and a click on it plays neither sound.
		Host.click(tiles[5]);
		Assert.False(down.isPlaying||up.isPlaying);
		Host.click(tiles[1]);
		Assert.True(down.isPlaying&&up.isPlaying);
		Assert.Equal((1,"Game"),(MApplication.instance.currentLevel,Application.loadedLevelName));
	}

	[Fact]
	public void level_tiles_follow_a_new_screen_size_and_back_returns_to_the_menu(){
		Host.start("Levels");
		GameObject first=all("tile(Clone)")[0];
		Screen.width=720;
		Host.step(1);
		Rect view=MApplication.instance.worldViewArea;
		// At 720x720 the aspect is 1, so the view is 10 wide; with the camera at x 0 the first
		// tile sits at -5+10/8 = -3.75.
		Assert.Equal(view.x+view.width/8,first.transform.position.x,3);
		Input.keys.Add(KeyCode.Escape);
		Host.step(2);
		Assert.Equal("Menu",Application.loadedLevelName);
	}

	[Fact]
	public void level_screen_writes_the_screenshot_it_logs_every_three_seconds(){
		TextWriter console=Console.Out;
		StringWriter log=new StringWriter();
		Console.SetOut(log);
		Host.start("Levels");
		// Six seconds plus two frames holds two three-second intervals; the console is captured so
		// the logged file paths can be counted.
		Host.step(6*60+2);
		Console.SetOut(console);
		string[] shots=log.ToString().Split('\n').Select(l=>l.Trim()).Where(l=>l.EndsWith(".png")).ToArray();
		Assert.Equal(2,shots.Length);
		Assert.All(shots,s=>Assert.True(s.StartsWith(Application.persistentDataPath+"/screen")&&File.Exists(s)));
	}

	[Fact]
	public void a_button_dragged_off_cancels_and_eases_back(){
		Host.start("Menu");
		MButton play=Host.find("PlayBtn").GetComponent<MButton>();
		Input.mousePosition=screenPoint(play.gameObject);
		Input.mouse=true;
		Host.step(1);
		Assert.Equal(0.8f,play.scaleX,3);
		// Moving to screen point 0,0 leaves the button, which then eases back from 0.8 to 1 over a
		// few frames, and the release off it loads nothing.
		Input.mousePosition=Vector3.zero;
		Host.step(1);
		Assert.True(play.scaleX<0.85f);
		Host.step(10);
		Assert.Equal(1f,play.scaleX,3);
		Input.mouse=false;
		Host.step(2);
		Assert.Equal("Menu",Application.loadedLevelName);
	}

	[Fact]
	public void a_touch_ends_on_the_button_it_began_on(){
		Host.start("Menu");
		GameObject play=Host.find("PlayBtn"), empty=Host.find("Menu");
		touch(play,TouchPhase.Began);
		touch(empty,TouchPhase.Moved);
		touch(empty,TouchPhase.Ended);
		Host.step(10);
		Assert.Equal("Menu",Application.loadedLevelName);
		touch(play,TouchPhase.Began);
		Assert.Equal(0.8f,play.transform.localScale.x,3);
		// Ending over SettingsBtn still loads Levels, PlayBtn's scene, because this touch began on
		// PlayBtn.
		touch(Host.find("SettingsBtn"),TouchPhase.Ended);
		Assert.Equal("Levels",Application.loadedLevelName);
	}

	[Fact]
	public void a_disabled_button_takes_no_press_until_its_seconds_pass(){
		Host.start("Levels");
		MButton back=Host.find("BackBtn").GetComponent<MButton>();
		back.enableBtnOnSec(1);
		Assert.Equal(0.5f,back.alpha);
		Host.click(back.gameObject);
		Assert.Equal("Levels",Application.loadedLevelName);
		// 60 frames at 1/60 second make the 1 second given.
		Host.step(60);
		Assert.Equal(1f,back.alpha);
		Host.click(back.gameObject);
		Assert.Equal("Menu",Application.loadedLevelName);
	}

	[Fact]
	public void effects_sort_on_main_and_play_with_their_children(){
		Host.start("Game");
		GameObject effect=Host.find("Effect"), spark=Host.find("spark");
		Assert.All(new[]{effect,spark},g=>Assert.Equal((3,"main"),(g.GetComponent<Renderer>().sortingOrder,g.GetComponent<Renderer>().sortingLayerName)));
		effect.GetComponent<CFX_MyScript>().play();
		Assert.True(effect.GetComponent<ParticleSystem>().isPlaying&&spark.GetComponent<ParticleSystem>().isPlaying);
	}

	[Fact]
	public void layers_scroll_with_the_camera_and_recycle_the_part_that_leaves_the_view(){
		Host.start("Game");
		Transform camera=Host.find("BackCamera").transform, back=Host.find("Background").transform;
		Rect view=MApplication.instance.worldViewArea;
		Transform[] parts=Enumerable.Range(0,3).Select(back.GetChild).ToArray();
		// A part centred at view.x plus half the view width starts at the view's left edge, and
		// parts are spaced by their own width.
		Assert.Equal(view.x+view.width/2,parts[0].position.x,1);
		Assert.True(parts[0].GetComponent<MSprite>().width>=view.width);
		Assert.Equal(parts[0].GetComponent<MSprite>().width,parts[1].position.x-parts[0].position.x,3);
		float start=camera.position.x;
		Host.step(60);
		// One second of frames moves the camera by PlayerScript.speed.
		Assert.Equal(start+PlayerScript.speed,camera.position.x,1);
		Host.step(18*60);
		// After 18 more seconds the first part has been moved past the last one.
		Assert.True(parts[0].position.x>parts[2].position.x);
	}

	[Fact]
	public void obstacles_spawn_ahead_on_the_level_schedule_until_its_end(){
		Host.start("Game");
		GameObject column=Host.find("column(Clone)");
		// The first column appears 16 units ahead of the camera, at a height between 0 and a third
		// of the view.
		Assert.Equal(16f,column.transform.position.x-Camera.main.transform.position.x,1);
		Assert.InRange(column.transform.position.y,0,MApplication.instance.worldViewArea.height/3);
		Assert.NotNull(Host.find("bonus(Clone)"));
		// The counts 2, 1 and 0 at 10, 20 and 40 seconds follow the level's schedule.
		Host.step(10*60);
		Assert.Equal(2,all("column(Clone)").Length);
		Host.step(10*60);
		Assert.Single(all("column(Clone)"));
		Host.step(20*60);
		Assert.Empty(all("column(Clone)"));
		MApplication.instance.currentLevel=12;
		Host.start("Game");
		// Level 12 has two bonuses out within 62 frames.
		Host.step(62);
		Assert.Equal(2,all("bonus(Clone)").Length);
	}
}
