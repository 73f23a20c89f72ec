/// <summary> North is up the screen, East to the right. </summary>
public enum SwipeDirection { North, East, South, West }
