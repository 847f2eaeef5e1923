using UnityEngine;

/// <summary>
/// When touched, activates the next inactive sibling in ParentObject's parent. Once 6 or more
/// siblings are active, or none is hidden, it asks Manager to spawn one instead.
/// </summary>
public class CurrentCollision : MonoBehaviour
{
    public GameObject ParentObject;
    [SerializeField]
    int childCount_;
    // Start is called before the first frame update
    void Start()
    {
        childCount_ = 0;
    }
    private void OnCollisionEnter(Collision collision)
    {

    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Enemy1") || other.gameObject.CompareTag("Player"))
        {

            int objectCount = 0;
            int count = ParentObject.transform.parent.childCount;
            int nextIndex = count;
            for (int i = 0; i < count; i++)
            {
                if (ParentObject.transform.parent.GetChild(i).gameObject.activeSelf == true)
                {
                    objectCount++;
                }
                else if (nextIndex == count)
                {
                    nextIndex = i;
                }

            }
            childCount_ = objectCount;
            if (childCount_ <= 5 && nextIndex < count)
            {
                ParentObject.transform.parent.GetChild(nextIndex).gameObject.SetActive(true);
            }
            else
            {
                Manager.Instance_.SetEnemyInstantiate(ParentObject.transform.parent);
            }

        }
    }

}
