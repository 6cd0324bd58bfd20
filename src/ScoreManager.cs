// The score; static so it lasts through the level reload.
public static class ScoreManager {
    public static int score;

    public static void AddPoints(int pointsToAdd){
        score += pointsToAdd;
    }
}
