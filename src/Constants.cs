/*
 * Shared tuning values; times are seconds counted with Time.deltaTime or Time.time, and the fields
 * are mutable statics, so any change reaches every reader.
 */
using UnityEngine;

public class Constants
{	
    /// <summary>
    /// Bullets end at Dipsy's orbit position times 18 / 2.51 ≈ 7.17.
    /// </summary>
    public static float OUT_CIRCLE_RADIUS = 18f;
    public static float ORBIT_RADIUS = 2.51f;
    public static float QUEUE_FREQUENCY = 2.4f;
    public static float THINKIE_MAX_SPEED = 0.12f;
    public static float THINKIE_MIN_SPEED = 0.048f;
    public static float THINKIE_CORPSE = 1f;
    /// <summary>
    /// The spawn circle shrinks from this to GENERATOR_RADIUS_COLLAPSED over GAME_TIME_LIMIT.
    /// </summary>
    public static float GENERATOR_RADIUS = 9.8f;
    public static float GENERATOR_RADIUS_COLLAPSED = 2.88f;
    public static float GENERATOR_MAX_FREQUENCY = 0.96f;
    public static float GENERATOR_MIN_FREQUENCY = 0.24f;
    /// <summary>
    /// The exit path runs 4.8 units straight down, from y -1.2 to y -6.
    /// </summary>
    public static Vector3 EXIT_TUNNEL_START = new Vector3 (0, -1.2f, 0);
	public static Vector3 EXIT_TUNNEL_END = new Vector3 (0, -6, 0);
    public static float BULLET_SPEED = 0.48f;
    public static float LASER_SPEED = 0.096f;
    public static float CATCH_TIME_LIMIT = 0.48f;
    public static float BASIC_WEAPON_FREQUENCY = 0.24f;
    /// <summary>
    /// Not read; laser timing uses LASER_TIME_LIMIT.
    /// </summary>
    public static float LASER_FREQUENCY = 0f;
    public static float LASER_BEAM_HEIGHT = 900f;
    public static float LASER_TIME_LIMIT = 3.4f;
	public static float LASER_TEXT_TIME = 1.44f;
	public static int LASER_USAGE_LIMIT = 2;
	public static float TEXT_SHAKE_MAGNITUDE = 0.12f;
	public static float CAM_SHAKE_MAGNITUDE = 0.048f;
	public static float CAM_POSITION_RESET_TIME = 0.96f;
	public static float HOLE_ROTATION_MAX_SPEED = 0.048f;
    public static float HOLE_ROTATION_MIN_SPEED = 0.012f;
    public static float HOLE_MAX_SCALE = 1.2f;
    public static float HOLE_MIN_SCALE = 0.29f;
    /// <summary>
    /// Seconds over which the hole and the spawn radius reach their end values.
    /// </summary>
    public static float GAME_TIME_LIMIT = 48f;
}
