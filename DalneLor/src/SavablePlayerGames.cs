/*
 * Holds saved game state in eleven parallel arrays, where index i in every array describes the
 * same entry. The constructor sizes each array to five, so valid indices run from 0 to 4, and
 * every value starts at zero or false.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace DalneLor
{
    public class SavablePlayerGames
    {         
        public int[] score;           
        public float[] health;
        public int[] level;
        public int[] diff;
        public bool[] shieldVisible;
        public bool[] droneleftVisible;
        public bool[] dronerightVisible;
        public int[] shieldTexnum;
        public float[] shieldHealth;

        public bool[] missedSomeGems;
        public bool[] hitByBomb;

        public SavablePlayerGames()
        {                                   
            // Every array must keep the same length of five so that indices line up across all of
            // them.
            score = new int[5];
            health = new float[5];
            level = new int[5];
            diff = new int[5];
            shieldVisible = new bool[5];
            droneleftVisible = new bool[5];
            dronerightVisible = new bool[5];
            shieldTexnum = new int[5];
            shieldHealth = new float[5];

            missedSomeGems = new bool[5];
            hitByBomb = new bool[5];
        }               
    }
}
