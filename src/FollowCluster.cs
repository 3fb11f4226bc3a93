/*
 * Drives a camera that frames one ClusterManager slot. The camera is hidden while that cluster is
 * empty or already holds every living player, for example when all players stand together.
 * Otherwise it centers on the cluster, eases its orthographic size toward a fit, and scales the
 * mask with it.
 */
using UnityEngine;

public class FollowCluster : MonoBehaviour
{
    public int clusterId;
    private PlayerCluster cluster;
    private ClusterManager m;
    [SerializeField]
    private float offset = 5;
    [SerializeField]
    private Transform mask;
    private Transform[] blinders;
    private Camera _c;
    // Use this for initialization
    void Start()
    {
        _c = GetComponent<Camera>();
        m = FindObjectOfType(typeof(ClusterManager)) as ClusterManager;
        cluster = m.getCluster(clusterId);
        // Hands the cluster to components on this object that handle a SetCluster message.
        transform.SendMessage("SetCluster", cluster);
    }

    // Update is called once per frame
    void Update()
    {
        if (!cluster.isActive() || cluster.getSize() == GameManager.Instance.numLivingPlayers)
        {
            _c.enabled = false;
            return;
        }
        _c.enabled = true;
        Rect bounds = cluster.getBounds();
        // Orthographic size is half the view height, so the larger of padded height and padded
        // width divided by aspect is needed. For bounds 20 wide and 10 tall at aspect 2:
        // max(10+30, 35/2=17.5) = 40, and the target size is 20.
        float size = Mathf.Max((bounds.yMax - bounds.yMin + 15f * _c.aspect), (bounds.xMax - bounds.xMin + 15f) / _c.aspect);
        // Eases by a fraction of unscaledDeltaTime*15 per frame, so pausing time does not freeze
        // zoom. The size never drops below 5.
        _c.orthographicSize = Mathf.Max(Mathf.Lerp(_c.orthographicSize, size / 2, Time.unscaledDeltaTime * 15), 5f);
        if (!(float.IsNaN(_c.orthographicSize) || float.IsInfinity(_c.orthographicSize)))
        {
            mask.localScale = Vector3.one * _c.orthographicSize / 4f;
        }

        // Fixed z of -100, whatever the members' depth.
        Vector3 target = new Vector3(bounds.center.x, bounds.center.y, -100);
        this.transform.position = target;
    }
}
