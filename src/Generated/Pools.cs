/*
 * Lazily builds the one game pool, sized by TotalComponents and labelled with componentNames.
 */
using Entitas;

public static class Pools {
    static Pool _game;

    public static Pool game {
        get {
            if(_game == null) {
                _game = new Pool(GameComponentIds.TotalComponents, 0, GameComponentIds.componentNames);
            }

            return _game;
        }
    }
}
