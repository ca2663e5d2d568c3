/*
 * Spawns rows of ground tiles as this object moves down. Each physics step compares its y with
 * startPosition, and once it has dropped more than ColumnSpace, GetPositions picks distinct random
 * slots. SpawnObjects then instantiates a tinted tile in each slot one ColumnSpace below
 * startPosition, and startPosition steps down by ColumnSpace. Hue advances once per row, so rows
 * cycle through numberOfColors colours. RestartPosition lets other code resync startPosition after
 * the spawner is moved.
 */
using System.Collections.Generic;
using UnityEngine;
public class Spawner : MonoBehaviour
{
    //Sonido
    AudioManager Audio;
    public GameObject groudnTile;
    public float PlayerSize;

    public int SpawnerSize;
    private int MaxRowSize;
    public int minimumOpeningsPerRow;

    public int minimunObjectsPerRow;
    public float ColumnSpace; //Space between objects

    private Vector2 _position;
    private Vector2 startPosition;
    private int _positionCounter;
    private Vector2 Deltaposition;

    private List<int> ArrayPositions;

    private float Hue;
    public int numberOfColors;
    private float HueDivision;

    //for ground balls
    private Sprite groundSprite;
    private DataManager dataManager;

    void Awake()
    {
         Audio = FindObjectOfType<AudioManager>();
    }
    

    void Start()
    {
        dataManager = FindObjectOfType<DataManager>();
        groundSprite = dataManager.SkinSelected.groundSprite;
        
        //añadir variacion de colores a object 1
        Hue = 0;
        // This is integer division, so numberOfColors must be nonzero; 7 colours gives 51 rather
        // than 51.4.
        HueDivision = 360 / numberOfColors;

        // Slots per row: a SpawnerSize of 10 with a PlayerSize of 2 gives 5 slots.
        MaxRowSize = (int)(SpawnerSize / PlayerSize);

        startPosition = gameObject.transform.position;

        //Aseguramos que los objetos a spawnear nunca sean mayores p igual al máximo de objetos por fila
        if (minimunObjectsPerRow > (MaxRowSize - minimumOpeningsPerRow))
        {
            minimunObjectsPerRow = MaxRowSize - minimumOpeningsPerRow;
        }
    }

    void FixedUpdate()
    {
        _position = transform.position;
        if (IsSpawnTime(_position))
        {
            //calctular posiciones
            GetPositions();

            //Spawnear
            SpawnObjects(groudnTile);
            
            //siguiente posicion


            UpdateNextSpawnPoint(ColumnSpace);
        }
    }
    public void RestartPosition()
    {
        startPosition.y = gameObject.transform.position.y;
    }
    //Condiciones
    bool IsSpawnTime(Vector2 ActualPosition)
    {
        if (ActualPosition.y < startPosition.y - ColumnSpace)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    void UpdateNextSpawnPoint(float offset)
    {
        startPosition.y -= offset; 
    }

    //Generamos los objetos
    void GetPositions()
    {
        //seleccionmar cantidad de objetos

        var numberOfObjects = Random.Range(minimunObjectsPerRow, MaxRowSize - minimumOpeningsPerRow); //numero de objetos que apareceran en la fila
        // Random.Range with ints excludes the upper bound, so a row gets from minimunObjectsPerRow
        // up to MaxRowSize - minimumOpeningsPerRow - 1 tiles.
        GeneratePositionList(numberOfObjects);

        ShuffleList(ArrayPositions, 30);
    }

    void SpawnObjects(GameObject prefab)
    {
        for (int i = 0; i < ArrayPositions.Count; i++)
        {
            // Slot indices are centred on zero, so with 5 slots and a PlayerSize of 1, slot -2
            // lands at x -1.5 and slot 2 at x 2.5.
            Vector2 pos = new Vector2((ArrayPositions[i]) * PlayerSize + PlayerSize / 2, startPosition.y - ColumnSpace);
            GameObject temporal = Instantiate(prefab, pos, Quaternion.identity);
            temporal.GetComponent<SpriteRenderer>().color = Color.HSVToRGB(Hue / 360, 0.75f, 1f);
            temporal.GetComponent<SpriteRenderer>().sprite = groundSprite;
            temporal.GetComponent<GroundTile>().destructor = GetComponentInParent<Transform>();
            PlaySound();
        }
        Hue += HueDivision;
        // With 4 colours the hue runs 0, 90, 180, 270 and 360, then 450 exceeds 360 and wraps to
        // 90, so 0 is used only for the first row.
        if (Hue > 360)
        {
            Hue = HueDivision;
        }
        
    }
    void PlaySound()
    {

        Audio.Play("Plop");
    }
    //Utilidades
    void GeneratePositionList(int length)
    {
        ArrayPositions = new List<int>();
        List<int> temporalList = new List<int>();

        //generamos las posiciones
        for (int i = 0; i < MaxRowSize; i++)
        {
            // Shifting by half the slot count makes indices run from -MaxRowSize/2, so with 5
            // slots they are -2 to 2.
            temporalList.Add(i - MaxRowSize / 2);
        }

        //sacamos los numeros que se repetiran
        for (int i = 0; i < length; i++)
        {
            //sacamos random
            int randomIndex = Random.Range(0, temporalList.Count);

            //añadimos a la lista correcta
            ArrayPositions.Add(temporalList[randomIndex]);

            //retiramos el objeto
            temporalList.RemoveAt(randomIndex);
        }
    }
    void ShuffleList(List<int> list, int times)
    {
        for (int k = 0; k < times; k++)
        {
            //recorremos todos los elementos de la lista
            for (int i = 0; i < list.Count; i++)
            {

                int randomIndex = Random.Range(0, list.Count);
                int obj = list[i];


                // Each element is taken out and reinserted at a random index; because the list
                // shifts, an element moved forward can be visited again in the same pass.
                list.RemoveAt(i);
                list.Insert(randomIndex, obj);
            }
        }
    }

}
