/*
 * Shows a live overlay of memory use and scene contents. Update refreshes the Mono heap size, Mono
 * used size and Profiler used-heap figures every frame. Starting two seconds after Start and
 * repeating every two seconds, printCycle forces a garbage collection, recounts scene GameObjects
 * by component and sums the runtime memory of loaded audio clips, textures, meshes, animation
 * clips and materials. OnGUI only reads the public fields that these two paths fill in. Every
 * memory figure is bytes divided by 1,000,000.
 */
using UnityEngine;

public class memoryCheck : MonoBehaviour {

	/// <summary>
	/// Each total is a sum of Profiler.GetRuntimeMemorySize for one asset type, in millions of
	/// bytes. The matching counter below holds how many objects went into that sum.
	/// </summary>
	public float totalAudioMemory;
	public float totalTextureMemory;
	public float totalMeshMemory;
	public float totalAnimationMemory;
	public float totalMaterialMemory;
	
	public int totalAudioObjects;
	public int totalTextureObjects;
	public int totalMeshObjects;
	public int totalAnimationObjects;
	public int totalMaterialObjects;
	
	/// <summary>
	/// Refreshed every frame; gameHeapMemory comes from Profiler.usedHeapSize.
	/// </summary>
	public float monoHeapMemory;
	public float monoUsedMemory;
	public float gameHeapMemory;
	
	/// <summary>
	/// Filled by getAllSceneObjects on each cycle; the scene counters below count GameObjects, not
	/// components.
	/// </summary>
	public GameObject[] objects;
	public int sceneRenderers;
	public int sceneAnimations;
	public int sceneAudios;
	public int sceneColliders;
	public int sceneRigidBodies;
	public int sceneLights;
	public int sceneParticles;
	public int sceneGUI;
	
	void Start() {
		monoHeapMemory = 0;monoUsedMemory = 0;gameHeapMemory = 0;
		totalAudioMemory = 0;totalTextureMemory = 0;totalMeshMemory = 0;totalAnimationMemory = 0;totalMaterialMemory = 0;
		totalAudioObjects = 0;totalTextureObjects = 0;totalMeshObjects = 0;totalAnimationObjects = 0;totalMaterialObjects = 0;
		
		// The first run comes two seconds after Start, then every two seconds after that. The
		// method is looked up by name, so renaming printCycle means updating this string too.
		InvokeRepeating("printCycle",2,2);
	}
	
	void printCycle(){
		// Each loop adds into its total and then divides it. The totals must go back to zero
		// first, or the previous cycle's megabyte value would be added to the new byte sums.
		totalAudioMemory = 0;totalTextureMemory = 0;totalMeshMemory = 0;totalAnimationMemory = 0;totalMaterialMemory = 0;
		totalAudioObjects = 0;totalTextureObjects = 0;totalMeshObjects = 0;totalAnimationObjects = 0;totalMaterialObjects = 0;
		
		System.GC.Collect();
		
		getAllSceneObjects();
		audioLoop();
		textureLoop();
		meshLoop();
		animationLoop();
		materialLoop();
	}

	void Update() {
		monoMemoryLoop();
		gameMemoryLoop();
	}


	void OnGUI(){
		
		
		// The fixed 400 by 500 box holds every label, and the rows step down by 25 pixels.
		GUI.Box(new Rect(5,5,400,500), "");
		GUI.color = Color.cyan;
		
		GUI.Label(new Rect(10,10,350,20), "gameHeapMemory : "+gameHeapMemory);
		GUI.Label(new Rect(10,35,350,20), "monoUsedMemory : "+monoUsedMemory);
		GUI.Label(new Rect(10,60,350,20), "monoHeapMemory : "+monoHeapMemory);
		
		GUI.Label(new Rect(10,85,350,20), "----------------------------------------------------------------------");
		
		GUI.Label(new Rect(10,110,350,20), "totalAudioMemory : "+totalAudioMemory);
		GUI.Label(new Rect(10,135,350,20), "totalTextureMemory : "+totalTextureMemory);
		GUI.Label(new Rect(10,160,350,20), "totalMeshMemory : "+totalMeshMemory);
		GUI.Label(new Rect(10,185,350,20), "totalAnimationMemory : "+totalAnimationMemory);
		GUI.Label(new Rect(10,210,350,20), "totalMaterialMemory : "+totalMaterialMemory);
		
		
		GUI.color = Color.red;
		
		// The object counts sit in a second column at x = 250, on the same rows as their memory
		// totals, so each row reads as size then count.
		GUI.Label(new Rect(250,110,350,20), "totalObjects : "+totalAudioObjects);
		GUI.Label(new Rect(250,135,350,20), "totalObjects : "+totalTextureObjects);
		GUI.Label(new Rect(250,160,350,20), "totalObjects : "+totalMeshObjects);
		GUI.Label(new Rect(250,185,350,20), "totalObjects : "+totalAnimationObjects);
		GUI.Label(new Rect(250,210,350,20), "totalObjects : "+totalMaterialObjects);
		
		GUI.Label(new Rect(10,235,350,20), "----------------------------------------------------------------------");
		GUI.color = Color.yellow;
		
		
		GUI.Label(new Rect(10,260,350,20), "SCENE TOTAL : "+objects.Length);
		
		GUI.Label(new Rect(10,285,350,20), "sceneRenderers : "+sceneRenderers);
		GUI.Label(new Rect(10,310,350,20), "sceneAnimations : "+sceneAnimations);
		GUI.Label(new Rect(10,335,350,20), "sceneAudios : "+sceneAudios);
		GUI.Label(new Rect(10,360,350,20), "sceneColliders : "+sceneColliders);
		GUI.Label(new Rect(10,385,350,20), "sceneRigidBodies : "+sceneRigidBodies);
		GUI.Label(new Rect(10,410,350,20), "sceneLights : "+sceneLights);
		GUI.Label(new Rect(10,435,350,20), "sceneParticles : "+sceneParticles);
		GUI.Label(new Rect(10,460,350,20), "sceneGUI Elements : "+sceneGUI);
		
	}

	void audioLoop() {
		
		// FindObjectsOfTypeAll returns loaded objects of the type, including inactive ones and
		// assets not placed in the scene.
		Object[] foundAudios = Resources.FindObjectsOfTypeAll(typeof(AudioClip));
		
		foreach(Object t in foundAudios) {
			AudioClip a = (AudioClip)t;
			totalAudioMemory += Profiler.GetRuntimeMemorySize(a);
			totalAudioObjects++;
		}
		
		// Convert the byte sum once, after the loop: 3,500,000 bytes shows as 3.5.
		totalAudioMemory = totalAudioMemory/1000000;
	}
	
	void textureLoop() {
		
		// Texture is the base type, so every texture subclass, render textures included, is
		// counted here.
		Object[] foundTextures = Resources.FindObjectsOfTypeAll(typeof(Texture));
		
		foreach(Object t in foundTextures) {
			Texture a = (Texture)t;
			totalTextureMemory += Profiler.GetRuntimeMemorySize(a);
			totalTextureObjects++;
		}
		
		totalTextureMemory = totalTextureMemory/1000000;
	}
	
	void meshLoop() {
		
		Object[] foundMeshes = Resources.FindObjectsOfTypeAll(typeof(Mesh));
		
		foreach(Object t in foundMeshes) {
			Mesh a = (Mesh)t;
			totalMeshMemory += Profiler.GetRuntimeMemorySize(a);
			totalMeshObjects++;
		}
		
		totalMeshMemory = totalMeshMemory/1000000;
	}
	
	
	void animationLoop() {
		
		Object[] foundAnimations = Resources.FindObjectsOfTypeAll(typeof(AnimationClip));
		
		foreach(Object t in foundAnimations) {
			AnimationClip a = (AnimationClip)t;
			totalAnimationMemory += Profiler.GetRuntimeMemorySize(a);
			totalAnimationObjects++;
		}
		
		totalAnimationMemory = totalAnimationMemory/1000000;
	}
	
	void materialLoop() {
		
		Object[] foundMaterial = Resources.FindObjectsOfTypeAll(typeof(Material));
		
		foreach(Object t in foundMaterial) {
			Material a = (Material)t;
			totalMaterialMemory += Profiler.GetRuntimeMemorySize(a);
			totalMaterialObjects++;
		}
		
		totalMaterialMemory = totalMaterialMemory/1000000;
	}
	
	void testingMethod(){
	}
	
	
	void monoMemoryLoop() {
		
		// Profiler values are turned into text and parsed back as a float, which keeps about seven
		// significant digits. For example, 52,428,800 bytes gives 52.4288.
		monoHeapMemory = float.Parse(Profiler.GetMonoHeapSize()+"");
		monoHeapMemory = monoHeapMemory/1000000;
		
		// The heap size is read before the collection and the used size after it, so the used
		// figure reflects what survives a full collection on every frame.
		System.GC.Collect();
		
		monoUsedMemory = float.Parse(Profiler.GetMonoUsedSize()+"");
		monoUsedMemory = monoUsedMemory/1000000;
	}
	
	void gameMemoryLoop() {
		
		gameHeapMemory = float.Parse(Profiler.usedHeapSize+"");
		gameHeapMemory = gameHeapMemory/1000000;
	}
	
	void getAllSceneObjects(){
		// FindObjectsOfType returns only active objects, unlike the Resources search used by the
		// asset loops.
		objects = FindObjectsOfType(typeof(GameObject)) as GameObject[];
		
		sceneRenderers = 0;
		sceneAnimations = 0;
		sceneAudios = 0;
		sceneColliders = 0;
		sceneRigidBodies = 0;
		sceneLights = 0;
		sceneParticles = 0;
		sceneGUI = 0;
		
		
		// Each counter goes up at most once per GameObject, however many matching components it
		// has. A GetComponent result converts to bool through UnityEngine.Object, so a missing
		// component adds nothing.
		foreach(GameObject o in objects){
			
			if(o.gameObject.GetComponent<Renderer>()){sceneRenderers++;}
			if(o.gameObject.GetComponent<Animation>()){sceneAnimations++;}
			if(o.gameObject.GetComponent<AudioSource>()){sceneAudios++;}
			
			if(o.gameObject.GetComponent<Collider>()){sceneColliders++;}
			if(o.gameObject.GetComponent<Rigidbody>()){sceneRigidBodies++;}
			
			if(o.gameObject.GetComponent<Light>()){sceneLights++;}
			if(o.gameObject.GetComponent<ParticleAnimator>()){sceneParticles++;}
			
			// Objects on layer 8 are what the overlay reports as GUI elements.
			if(o.gameObject.layer == 8){sceneGUI++;}
		}
	}
}
