/*
 * Builds a terrain mesh, props and ramps under one named scene object, using one of several maps
 * whose walls, floors and paths are stored as JSON arrays of coordinates. Generate picks a map,
 * parses its three lists through GetVector3Array and passes them to MapBuilder. It then reuses or
 * creates the container and gives it the terrain mesh and material. Next it clears the container's
 * children and adds the configured frame, the props placed by PropsGenerator and the ramps. Delete
 * removes the container, so the next Generate creates a fresh one.
 */
using UnityEngine;
using System.Collections.Generic;
using Random = UnityEngine.Random;

namespace BriroTia {
	public class EnvironmentGeneration : MonoBehaviour {
		/// <summary>
		/// Generate and Delete both find the container by this scene name, so any object carrying
		/// this name is treated as the container.
		/// </summary>
		const string CONTAINER_NAME = "EnvironmentGeneration_EnvironmentContainer";

		[Header("Map")]
		[SerializeField]
		Map[] maps;
		[SerializeField]
		int mapIndex;
		[SerializeField]
		bool randomMap;

		[Header("Settings")]
		[SerializeField]
		Material material;
		[SerializeField]
		GameObject tiles;
		[SerializeField]
		GameObject ramp;
		[SerializeField]
		EnvironmentConfig environmentConfig;

		[Header("Props")]
		[SerializeField]
		GameObject[] props;
		
		public void Generate() {
			if (this.maps.Length == 0) {
				Debug.LogError("No map data founded");
				return;
			}

			// Clamping only runs when randomMap is off, and the clamped value is written back to
			// the field; with three maps, an index of 5 becomes 2 and -1 becomes 0.
			if (!this.randomMap) {
				if (this.mapIndex < 0) {
					this.mapIndex = 0;
				}

				if (this.mapIndex > this.maps.Length - 1) {
					this.mapIndex = this.maps.Length - 1;
				}
			}

			// Prop placement draws from this seeded RNGManager, but the random map pick uses
			// UnityEngine.Random, so the seed does not fix which map is chosen.
			RNGManager rngManager = new RNGManager(this.environmentConfig.seed);

			MapBuilder mapBuilder = new MapBuilder(new MapBuilder.MapBuilderTiles(this.tiles));

			Map map = this.randomMap ? this.maps[Random.Range(0, this.maps.Length)] : this.maps[this.mapIndex];
			List<Vector3> walls = this.GetVector3Array(map.walls);
			List<Vector3> floors = this.GetVector3Array(map.floors);
			List<Vector3> paths = this.GetVector3Array(map.paths);
			MapBuilder.MapBuilderObject mapBuilderObject = mapBuilder.Build(walls, floors, paths);

			GameObject container = GameObject.Find(CONTAINER_NAME);
			if (container != null) {
				if (container.GetComponent<MeshFilter>() != null) {
					container.GetComponent<MeshFilter>().sharedMesh = mapBuilderObject.Terrain;
				}
				else {
					container.AddComponent<MeshFilter>().sharedMesh = mapBuilderObject.Terrain;
				}

				if (container.GetComponent<MeshRenderer>() != null) {
					container.GetComponent<MeshRenderer>().material = this.material;
				}
				else {
					container.AddComponent<MeshRenderer>().material = this.material;
				}
			} else {
				container = new GameObject(CONTAINER_NAME);
				container.AddComponent<MeshFilter>().sharedMesh = mapBuilderObject.Terrain;
				container.AddComponent<MeshRenderer>().material = this.material;
			}

			// Children are removed from the last index down, so each removal leaves the indices
			// still to visit unchanged; DestroyImmediate removes them at once, which also works in
			// edit mode.
			for (int i = container.transform.childCount - 1; i >= 0; --i) {
				DestroyImmediate(container.transform.GetChild(i).gameObject);
			}

			GameObject frame = Instantiate(this.environmentConfig.frame, Vector3.zero, Quaternion.identity, container.transform);

			IList<PropsGenerator.Prop> propsToBeBuilt = new List<PropsGenerator.Prop>();
			float propsTotalWeight = 0f;
			// A prop without an EnvironmentProp component is skipped with a warning and adds
			// nothing to the total weight that PropsGenerator receives with the list.
			foreach (GameObject prop in this.props) {
				EnvironmentProp environmentProp = prop.GetComponent<EnvironmentProp>();
				if (environmentProp != null) {
					propsToBeBuilt.Add(new PropsGenerator.Prop(prop, environmentProp));
					propsTotalWeight += environmentProp.Weight;
				}
				else {
					Debug.LogWarning("EnvironmentProp component not found on prop (" + prop.name + ")");
				}
			}
			PropsGenerator propsGenerator = new PropsGenerator();
			propsGenerator.GenerateProps(rngManager, new EnvironmentVO(-1, -1, -1, -1, null, environmentConfig.MinPropsPerTile, environmentConfig.MaxPropsPerTile, -1, -1, "Ambience_Map_Planet_1_Loop", string.Empty, string.Empty, string.Empty, string.Empty, 0), propsToBeBuilt, mapBuilderObject.PropsSlots, propsTotalWeight, container.transform);

			if (this.ramp != null) {
				// Each ramp entry is a position with a yaw in degrees, and the copy sits half a
				// unit below it; for example, the key (2, 1, 3) places it at (2, 0.5, 3).
				Vector3 offset = new Vector3(0f, 0.5f, 0f);
				foreach (KeyValuePair<Vector3, float> ramp in mapBuilderObject.Ramps) {
					Transform copy = Instantiate(this.ramp, container.transform).transform;
					copy.position = ramp.Key - offset;
					copy.Rotate(new Vector3(0f, ramp.Value, 0f));
				}
			}
		}

		public void Delete() {
			GameObject container = GameObject.Find(CONTAINER_NAME);
			if (container != null) {
				DestroyImmediate(container);
			}
		}

		List<Vector3> GetVector3Array(string json) {
			// JsonUtility cannot parse a bare top-level array, so the stored text is wrapped as
			// {"Array": ...}; each element must carry X, Y and Z fields.
			SerializableVector3Array wrapper = JsonUtility.FromJson<SerializableVector3Array>("{\"Array\":" + json + "}");
			Vector3[] array = new Vector3[wrapper.Array.Length];
			for (int i = 0; i < array.Length; i++) {
				SerializableVector3 serializableVector3 = wrapper.Array[i];
				array[i] = new Vector3(serializableVector3.X, serializableVector3.Y, serializableVector3.Z);
			}
			return new List<Vector3>(array);
		}

		#region Local Classes

		[System.Serializable]
		class Map {
			[SerializeField]
			public string walls;
			[SerializeField]
			public string floors;
			[SerializeField]
			public string paths;
		}

		[System.Serializable]
		class EnvironmentConfig {
			[SerializeField]
			public int seed;
			[SerializeField]
			public int MinPropsPerTile;
			[SerializeField]
			public int MaxPropsPerTile;
			[SerializeField]
			public GameObject frame;
		}

		[System.Serializable]
		class SerializableVector3Array {
			[SerializeField]
			public SerializableVector3[] Array;
		}

		[System.Serializable]
		class SerializableVector3 {
			[SerializeField]
			public float X;
			[SerializeField]
			public float Y;
			[SerializeField]
			public float Z;
		}

		#endregion
	}
}
