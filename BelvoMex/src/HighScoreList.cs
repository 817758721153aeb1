/*
 * A ten-slot table of scores and names kept in descending order, with empty slots holding score 0
 * and a null name. Add asks CheckNewHighScore for the insertion index, shifts every lower entry
 * down by one so the last falls off, and writes the new entry there.
 */
using BelvoMex.Game2D;

namespace BelvoMex
{
    public class HighScoreList
    {
    	public int listLength;
    	public int[] highScore;
    	public string [] highScoreName;
    	
        public HighScoreList()
        {
        	listLength = 10;
        	highScore = new int[listLength];
        	highScoreName = new string[listLength];
        }
        
		public bool CheckNewHighScore(int newScore, string newName, out int newHighScoreNum)
        {
        	newHighScoreNum = -1;
        	bool isNew = false;
			bool checkIsNew = false;
        	if(newScore > 0)
        	{
	        	for(int i = 0; i < listLength; i++)
	        	{
	        		if(!checkIsNew)
	        		{
			        	// The first slot whose score is beaten becomes the insertion point;
			        	// checkIsNew stops later slots being looked at. A score equal to an
			        	// existing one goes below it, and a score of 0 or less is never added.
			        	if(newScore > highScore[i])
			        	{
			        		checkIsNew = true;
			        		isNew = true;
			        		if(i > 0)
			        		{
			        			// The same score with the same name in any slot above the
			        			// insertion point rejects the entry, leaving the index at -1.
			        			for(int j = 0; j < i; j++)
			        			{
			        				if(highScore[j] == newScore && highScoreName[j] == newName)
			        				{
			        					isNew = false;
				        			}
				        		}
				        	}
				        	
				        	if(isNew)
				        	{
					        	newHighScoreNum = i;
					        }
			        	}
		        	}
	        	}
	        }
        	return isNew;
        }
        
		public bool Add(int newScore, string newName)
		{
			int newHighScoreNum;
			bool isNew = CheckNewHighScore(newScore, newName, out newHighScoreNum);
			if(isNew)
			{
				// Copying runs from the bottom upward so each entry is moved before it is
				// overwritten; for index 2, slot 9 takes slot 8, and so on down to slot 3 taking
				// slot 2.
				for(int i = listLength-1; i >= newHighScoreNum+1; i--)
				{
					highScore[i] = highScore[i-1];
					highScoreName[i] = highScoreName[i-1];
				}
				highScore[newHighScoreNum] = newScore;
				highScoreName[newHighScoreNum] = newName;
			}
			
			return isNew;
		}	
    }
}
