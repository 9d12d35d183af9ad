/*
 * Looks up a fish kind's size: GetValue returns the length from one table and writes the height
 * from a parallel table through its ref parameter, both indexed by kind 0 to 20.
 */
using UnityEngine;

namespace Fisherman3D
{
    public class FishData
    {
        /// <summary>
        /// Lengths by fish kind; entry i pairs with heightArray[i], so both tables must keep 21
        /// entries in the same order.
        /// </summary>
        static float[] lengthArray = new float[]
        {
            2,  //0
	        2,  //1
	        2,  //2
	        2,  //3
	        2,  //4
	        2,  //5
	        2,  //6
	        2,  //7
	        2,  //8
	        2,  //9
	        2,  //10
	        2,  //11
	        2.5f,  //12
	        5,  //13
	        2,  //14
	        5,  //15
	        8,  //16
	        13, //17
	        10, //18
	        10, //19
	        7   //20	
        };

        static float[] heightArray = new float[]
        {
            0.6f,  //0
            0.6f,  //1
            0.5f,  //2
            0.5f,  //3
            0.8f,  //4
            0.9f,  //5
            0.7f,  //6
            0.4f,  //7
            0.8f,  //8
            0.8f,  //9
            0.9f,  //10
            0.7f,  //11
            0.5f,  //12
            1.5f,  //13
            1f,  //14
            1.8f,  //15
            1.3f,  //16
            3f,  //17
            2.8f,  //18
            2f,  //19
            1.5f   //20
        };

        public static float GetValue(int fishIndex, ref float fishHeight)
        {
            // Kinds outside 0 to 20 give 0 for both length and height instead of reading past the
            // tables; kind 13, for example, gives length 5 and height 1.5.
            if (fishIndex < 0 || fishIndex > 20)
            {
                fishHeight = 0;
                return 0;
            }
            else
            {
                fishHeight = heightArray[fishIndex];
                return lengthArray[fishIndex];
            }
        }
    }

}
