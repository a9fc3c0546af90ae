/// <summary>
/// Animation states passed to AnimationController.UpdateAnimation, numbered from 1.
/// </summary>
public enum AnimationType
{
    idle = 1,
    walk = 2,
    run = 3,
    fire = 4,
    reload = 5,
    hit = 6,
    die = 7
}
