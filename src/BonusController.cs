/*
 * Controls a pooled falling bonus whose type indexes sprites, so that array needs entries for
 * types 0 to 8. On enable it rolls a type from the number of unlocked ships and the player's
 * bullet level, then remaps some values by unlock flags. A roll equal to the current bullet type
 * becomes 0. While playing, the bonus moves down and despawns below y = -10; SetType and
 * SuperPower set the type directly.
 */
using UnityEngine;
using DG.Tweening;

public class BonusController : MonoBehaviour
{

	// Use this for initialization
	public int type = 0;
	public Sprite[] sprites;
	SpriteRenderer render;
	public float speed;
	bool super = false;
    int totalShip;
	void Start()
	{

	}
	void OnEnable()
	{

		// Once SuperPower has run, super stays true, so re-enabling keeps the type it chose.
		if (!super)
		{
			Create();
		}
	}
	/// <summary>
	/// totalShip starts at 3 and gains one per unlock flag, giving 3 to 7. With 4, the normal roll
	/// returns 1, 2 or 3 for rd below 13, 26 or 39, and 7 otherwise; the max roll steps by 100/3 =
	/// 33 and covers every rd from 0 to 99.
	/// </summary>
	int GetRandomType(bool max=false)
	{
		int rd = Random.Range(0, 100);
		totalShip = 3;
        if (PlayerPrefs.GetInt(EncryptManager.decode("MB8MTQY7AQobUQ=="), 0) == 1)
        {
            totalShip++;
        }
		if (PlayerPrefs.GetInt("SpaceShip5",0) == 1)
		{
			totalShip++;
		}
		if(PlayerPrefs.GetInt("SpaceShip6",0)==1)
		{
			totalShip++;
		}
		if(PlayerPrefs.GetInt("SpaceShip7",0)==1)
		{
			totalShip++;
		}                                         
		if (Singleton<GameManager>.Instance.bossCampaign||max)
		{
            for (int i = 1; i < totalShip; i++)
            {
                if (rd <= 100 / (totalShip - 1) * i)
                {
                    return i;
                }
            }
		}
		for (int i = 1; i < totalShip; i++)
		{
			if (rd < 40 / (totalShip - 1) * i)
			{
				return i;
			}
		}
		return 7;
	}
	void Create()
	{
		GameObject player = GameObject.FindGameObjectWithTag(EncryptManager.decode("MwMMVwYa"));
		if (player == null)
		{
			PoolUtils.Despawn(transform);
			return;
		}
		PlayerController p = player.GetComponent<PlayerController>();
		int t = p.typeBull;
		Debug.Log(p.levelBull);
        // Below 9 plus this bullet type's LimitPower, the normal roll is used; at that cap the max
        // roll is used, which gives 7 only with seven ships and rd 97–99.
        if (p.levelBull < 9+PlayerPrefs.GetInt("LimitPower"+(t+1), 0))
		{
			type = GetRandomType();
		}
        else
        {
			type = GetRandomType(true);
        }
		Debug.Log("Start Type = " + type);
		if (totalShip == 4 && type == 3)
		{
			for (int i = 3; i < 7; i++)
			{
                if (PlayerPrefs.GetInt("SpaceShip" + (i + 1),0) == 1)
				{
					type = i;
				}
			}
		}
		if (totalShip == 5 && (type > 2 && type < 7))
		{
			for (int i = 3; i < 7; i++)
			{
                if (PlayerPrefs.GetInt("SpaceShip" + (i + 1), 0) == 1)
				{
					if (type == 3)
					{
						type = i;
						break;
					}
					else
					{
						type = 3;
					}
				}
			}
		}
		if (totalShip == 6 && (type > 2 && type < 7))
		{
			for (int i = 3; i < 7; i++)
			{
                if (PlayerPrefs.GetInt("SpaceShip" + (i + 1), 0) == 0)
				{
					type = type + type / i;
				}
			}
		}
		if (type == t)
		{
			type = 0;
		}
		Debug.Log("End Type = " + type);
		render = GetComponent<SpriteRenderer>();
		render.sprite = sprites[type];


	}

	// Update is called once per frame
	void Update()
	{
		if (GameManager.state != GameManager.State.Playing)
		{
			return;
		}
		transform.Translate(Vector3.down * Time.deltaTime * speed);
		if (transform.position.y <= -10)
		{
			PoolUtils.Despawn(transform);

		}
	}
	public void SetType(int typeBonus)
	{
		type = typeBonus;
		render = GetComponent<SpriteRenderer>();
		render.sprite = sprites[type];


	}
	public void SuperPower()
	{
		super = true;
		int rd = Random.Range(0, 100);
		if (rd > 50)
		{
			PoolUtils.Despawn(transform);
			return;
		}
		rd = Random.Range(0, 100);
		if (rd > 50)
		{
			type = 8;
		}
		else
		{
			type = 7;
		}
		render = GetComponent<SpriteRenderer>();
		render.sprite = sprites[type];
	}
}
