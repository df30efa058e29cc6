using UnityEngine;

/// <summary>
/// Trigger zone for the rear bucket. A pick pile hands itself to the bucket and hides once enough
/// loads have been taken from it. A drop zone empties the bucket and, half a second later, shows
/// and grows its dirt pile.
/// </summary>
public class ExcavateDirtPile : MonoBehaviour {

    public ExcavateType pileType;


    public GameObject dropPile;
    public int pickedPile;

    /// <summary>
    /// Any collider under a RearBucket counts, and TaskComplete is reported on each of its entries.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        RearBucket rearB = other.GetComponentInParent<RearBucket>(); 
        if(rearB != null)
        {
            if(pileType == ExcavateType.pick)
            {
                rearB.RearBucketPick(this);
                // pickedPile is raised by RearBucket only after the pick animation ends, so this
                // check sees earlier entries. With a count of 2, the pile hides on the next entry.
                if (pickedPile >= 2)
                {
                    gameObject.SetActive(false);
                }
            }

            if(pileType == ExcavateType.drop)
            {
                rearB.RearBucketDrop();
                // The delay is given by method name, so renaming DropChanges breaks it. The
                // delayed call runs even if the bucket was empty.
                Invoke("DropChanges", 0.5f);    
            }

            GameManager.Instance.TaskComplete();
        }

    }

    void DropChanges()
    {
        if (!dropPile.activeInHierarchy)
        {
            dropPile.SetActive(true);
        }

        Vector3 t = dropPile.transform.localScale;
        // Each drop adds 0.2 to the height scale, for example 1.0, then 1.2, then 1.4.
        t.y += 0.2f ;
        dropPile.transform.localScale = t;
    }
}

public enum ExcavateType
{
    pick,
    drop
}
