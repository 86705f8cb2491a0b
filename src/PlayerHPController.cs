/*
 * Player hit points: damage updates the UI HP fraction, and death loses the game.
 */
using UnityEngine;

public class PlayerHPController : AbstactHpController
{
    public UIGame UiGame;

    void Update()
    {

    }

    protected override void HpChanged(float oldHp, float newHp)
    {
        UiGame.SetHP(newHp / this.MaxHp);
    }

    protected override void ObjectDead(){
		UiGame.Loose();
	}
}
