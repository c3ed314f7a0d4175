/*
 * A spawn point that places one dirt prefab at its own position with a random sprite and records
 * it in spawnedDirt. The record is cleared when the dirt calls DeleteDirt on destruction.
 */
using UnityEngine;

public class DirtSpawn : MonoBehaviour
{
    [SerializeField] private Dirt spawnedDirt;
    [SerializeField] private GameObject DirtPrefab;

    [SerializeField] private Sprite[] DirtSprites;

    public Dirt SpawnedDirt { get => spawnedDirt; }

    public void SpawnDirt()
    {
        GameObject dirt = Instantiate(DirtPrefab);
        dirt.transform.position = transform.position;
        dirt.GetComponent<SpriteRenderer>().sprite = RandSpite();
        dirt.GetComponent<Dirt>().SetParentSpawn(GetComponent<DirtSpawn>());
        spawnedDirt = dirt.GetComponent<Dirt>();
    }

    public void DeleteDirt()
    {
        spawnedDirt = null;
    }

    private Sprite RandSpite()
    {
        // The int Range excludes the upper bound, so every sprite index is valid.
        int i = Random.Range(0, DirtSprites.Length);
        return DirtSprites[i];
    }
}
