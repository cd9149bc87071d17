/*
 * Lets the player place networked blocks, from the E key or a mouse click, by raycasting from the
 * view camera. Build rations placements with a 500 ms cooldown and a stock of 64 blocks. A block
 * is placed next to a hit Destructible block, or snapped to the grid on a flat, upward-facing
 * surface. IfPosEmpty stops two Destructible objects from sharing the same position.
 */
using UnityEngine;

public class BlockPlacer : MonoBehaviour {
    public GameObject Block;
    RaycastHit hit;
    Camera mainCam;
    float range = 24;
    System.DateTime lastBlock = System.DateTime.Now;

    Vector3 colliderSize = new Vector3(1, 0.001f, 1);
    Vector3 grid = new Vector3(1, 0.001f, 1);
    /// <summary>
    /// The stock starts at 64. Build refills it to 16 once it has been empty for more than 60
    /// seconds.
    /// </summary>
    int blocksLeft = 64;

    // Use this for initialization
    void Start()
    {
        FindCamera();
    }

    /// <summary>
    /// Camera.main is tried first. Otherwise the first enabled camera named "Camera" is used, and
    /// mainCam stays unchanged if there is none.
    /// </summary>
    void FindCamera()
    {
        if (Camera.main != null)
            mainCam = Camera.main;
        else
            foreach (Camera c in Camera.allCameras)
                if (c.name == "Camera" && c.enabled)
                {
                    mainCam = c;
                    break;
                }
    }

    /// <summary>
    /// The E key and OnMouseUp both go through Build, so both share the same cooldown and stock.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.E))
            Build();
    }

    void OnMouseUp()
    {
        Debug.Log("Building");
        Build();
    }

    /// <summary>
    /// The order of the checks matters. The cooldown is checked first, then the refill, then the
    /// stock. Only after all of them pass are a block and the timestamp spent, even if the raycast
    /// then misses. With the stock at 0, presses return early without touching lastBlock. So the
    /// 60-second refill is timed from the last spent block. After the 64th block and a wait of 61
    /// s, the next press refills to 16 and spends one, leaving 15.
    /// </summary>
    void Build()
    {
        System.TimeSpan timeSinceLast = (System.DateTime.Now - lastBlock);
        if (timeSinceLast.TotalMilliseconds < 500)
            return;

        if (blocksLeft == 0 && timeSinceLast.TotalSeconds > 60)
            blocksLeft = 16;

        if (blocksLeft <= 0)
            return;
        blocksLeft--;

  lastBlock = System.DateTime.Now;
  if (mainCam == null)
  {
      FindCamera();
  }

  if (Physics.Raycast(new Ray(mainCam.transform.position, mainCam.transform.TransformDirection(Vector3.forward)), out hit, range))
  {
      // Against a Destructible block, the new block goes one unit along the face normal from that
      // block's centre. Hitting its top face at (3,0,5) gives (3,1,5).
      if (hit.transform.tag == "Destructible")
      {
          Vector3 pos = hit.transform.position + hit.normal;
          if (IfPosEmpty(pos))
          {
              GameObject obj = Network.Instantiate(Block, pos, Quaternion.identity, 0) as GameObject;
              obj.name = "Block";
              obj.transform.position = hit.transform.position + hit.normal;
              GameObject.Find("BuildSound").GetComponent<AudioSource>().Play();
          }
      }
      else if (hit.normal.x == 0)
      {
          // Only surfaces whose normal is exactly (0,1,0) qualify, so walls and slopes are
          // ignored.
          if (hit.normal.y == 1)
          {
              if (hit.normal.z == 0)
              {
                  Vector3 gridded = Grid(hit.point);
                  Vector3 position = new Vector3(gridded.x, hit.point.y, gridded.z);
                  if (IfPosEmpty(position))
                  {
                      GameObject obj = Network.Instantiate(Block, position, Quaternion.identity, 0) as GameObject;
                      obj.name = "Block";
                      obj.transform.position = obj.transform.position + new Vector3(hit.normal.x / 2, hit.normal.y / 2, hit.normal.z / 2);
                      GameObject.Find("BuildSound").GetComponent<AudioSource>().Play();
                  }
              }
          }
      }
  }
}

    /// <summary>
    /// Every Destructible-tagged object is scanned. Unity's Vector3 == tolerates tiny float
    /// differences, so positions that are almost equal count as occupied.
    /// </summary>
    public bool IfPosEmpty(Vector3 targetPos)
    {
      GameObject[] blocks = GameObject.FindGameObjectsWithTag("Destructible");
      foreach(GameObject block in blocks){
        if (block.transform.position == targetPos)
          return false;
        }
    
      return true;
    }

    /// <summary>
    /// Each axis is rounded to the grid step, then shifted by half the collider size. With grid and
    /// colliderSize both (1,0.001,1), x 2.4 becomes 2 − 0.5 = 1.5 and z −1.6 becomes −2 − 0.5 =
    /// −2.5.
    /// </summary>
    Vector3 Grid(Vector3 pos)
    {
        Vector3 result = new Vector3(Mathf.Round(pos.x / grid.x) * grid.x - colliderSize.x / 2,
                                     Mathf.Round(pos.y / grid.y) * grid.y + colliderSize.y / 2,
                                     Mathf.Round(pos.z / grid.z) * grid.z - colliderSize.z / 2);
        return result;
    }
	
}
