/// <summary>
/// Rear-bucket actions: pick up an ExcavateDirtPile, then drop it.
/// </summary>
public interface IBucket
{
    void RearBucketPick(ExcavateDirtPile pick);
    void RearBucketDrop();
}
