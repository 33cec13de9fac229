/*
 * Saves and loads a single GameState with BinaryFormatter in a fixed file under
 * Application.persistentDataPath. Both methods are static, so callers use them without an
 * instance.
 */
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

public class GameStateHandler : MonoBehaviour {
    private static string fileName = "user_game_state_solitaire.dat";
    public static void saveGameState( GameState currentGameState ) {
        BinaryFormatter bf = new BinaryFormatter();
        using var file = File.Open( Application.persistentDataPath + "/" + fileName, FileMode.OpenOrCreate );
        bf.Serialize( file, currentGameState );
        file.Close();
    }
    public static GameState loadGameState() {
        BinaryFormatter bf = new BinaryFormatter();

        // Returns null when no save file exists; GameController.Start then deals a new game, and
        // Menu_Resume hides itself.
        if( File.Exists( Application.persistentDataPath + "/" + fileName ) ) {
            using var file = File.Open( Application.persistentDataPath + "/" + fileName, FileMode.Open );
            file.Position = 0;
            var gameState = (GameState) bf.Deserialize( file );
            file.Close();
            return gameState;
        }
        return null;
    }
}
