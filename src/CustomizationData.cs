/*
 * Serializable enums for a character's outfit color and gender.
 */
using System;

[Serializable] public enum OutfitColor { Red, Green, Blue, Purple }
[Serializable] public enum Gender { Male, Female }
