/*
 * Walks the markers of an underlying query one at a time, forward or backward in time, using the
 * caller's expression as the search condition. Each move searches in widening time windows from
 * the current time until a marker past the current one turns up or the search period runs out. Add
 * and delete events from the query only set a flag, and Value then checks lazily whether the
 * current marker still matches. The constructor performs the first move, so SearchPeriod can only
 * narrow later moves.
 */
using System;
using System.Linq;
using BraneRix.ComponentModel;

/// <remarks>
/// MarkerQueryのIMarkerIteratorの実装クラス
/// </remarks>
internal sealed class MarkerIterator : IMarkerIterator
{
	/// <summary>
	/// 下層のMarkerQueryオブジェクト
	/// </summary>
	private readonly IMarkerQuery m_Markers;

	/// <summary>
	/// 検索条件を格納したExpressionオブジェクト
	/// </summary>
	private readonly Expression m_Expression;

	/// <summary>
	/// 次回の検索開始位置
	/// </summary>
	private DateTime m_CurrentTime;


	/// <summary>
	/// Defaults to the widest possible range, so the constructor's first move is bounded only by
	/// DateTime.MinValue and MaxValue.
	/// </summary>
	private Period m_SearchPeriod = new Period( DateTime.MinValue, DateTime.MaxValue );

	/// <summary>
	/// 現在の要素が更新された場合は、true
	/// </summary>
	private bool m_IsModified;


	/// <summary>
	/// 現在の要素
	/// </summary>
	private Marker m_Current;

	/// <summary>
	/// 1回の再検索の時間
	/// </summary>
	/// <remarks>
	///		管理する時間幅は、 5, 10, 20, 40, 80 とそれ以降は、80として放置しておく
	/// </remarks>
	private readonly int[] m_DetectionTime = new int[] { 5, 10, 20, 40, 80, 80, 80, 80 };

	/// <summary>
	/// 配列の個数
	/// </summary>
	private readonly int m_DetectionTimeLength = 8;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="markers">下層のMarkerQueryオブジェクト</param>
	/// <param name="expression">検索条件を格納したExpressionオブジェクト</param>
	/// <param name="when">検索開始する時刻</param>
	/// <param name="isNext">次方向のマーカーを検索する場合は、true : それ以外false</param>
	public MarkerIterator( IMarkerQuery markers, Expression expression, DateTime when, bool isNext )
	{
		//- 初期化
		this.m_Markers = markers;
		this.m_Expression = expression;
		this.m_CurrentTime = when;
		//- 登録以降/削除以降のMarkerを検索できるようにリスナーを登録する
		markers.MarkerAdded += new EventHandler<MarkerEventArgs>( this.MarkerQuery_IsModified );
		// Both events share one handler, because either kind of change may remove the current
		// marker from the results.
		markers.MarkerDeleted += new EventHandler<MarkerEventArgs>( this.MarkerQuery_IsModified );
		
		// The first move runs here, so Value is already set or null when CreateNext and
		// CreatePrevious check it.
		if ( isNext == true )
		{
			this.MoveNext();
		}
		else
		{
			this.MovePrevious();
		}
	}

	/// <summary>
	/// 期間と指定したMarkerTypeにマッチする次のマーカーを取得する
	/// </summary>
	/// <param name="markers">下層のMarkerQueryオブジェクト</param>
	/// <param name="expression">検索条件を格納したExpressionオブジェクト</param>
	/// <param name="when">検索開始する時刻</param>
	/// <returns>終点が存在しない場合は、null</returns>
	internal static IMarkerIterator CreateNext( IMarkerQuery markers, Expression expression, DateTime when )
	{
		IMarkerIterator iterator = new MarkerIterator( markers, expression, when, true );
		// Returns null rather than an empty iterator when the first move found nothing.
		return ( iterator.Value != null ) ? iterator : null;
	}

	/// <summary>
	/// 期間と指定したMarkerTypeにマッチする１つ前続のマーカーを取得する
	/// </summary>
	/// <param name="markers">下層のMarkerQueryオブジェクト</param>
	/// <param name="expression">検索条件を格納したExpressionオブジェクト</param>
	/// <param name="when">検索開始する時刻</param>
	/// <returns>始点が存在しない場合は、null</returns>
	internal static IMarkerIterator CreatePrevious( IMarkerQuery markers, Expression expression, DateTime when )
	{
		IMarkerIterator iterator = new MarkerIterator( markers, expression, when, false );
		return ( ( iterator.Value != null ) ? iterator : null );
	}

	/// <summary>
	/// 期間指定に含まれている要素を検索する
	/// </summary>
	/// <param name="when">期間情報を取得する</param>
	/// <param name="index">配列のインデックス。ただしm_DetectionTimeLength-1より大きな場合は、現在時刻から検索期間の終点までの期間とする</param>
	/// <returns>検索期間</returns>
	private Period CreateNextPeriod( DateTime when, Int32 index )
	{
		// Null ends the MoveNext loop once the window start reaches the end of the search period.
		if ( when >= this.GetToTime() )
		{
			return null;
		}
		// From index 8 on, one window covers everything left up to the end, because the widths
		// array has only 8 entries.
		if ( index >= m_DetectionTimeLength )
		{
			return new Period( when, GetToTime() );
		}

		TimeSpan detectionTimeSpan = TimeSpan.FromMinutes( m_DetectionTime[ index ] );
		// The window is clipped to the end of the period: starting at 10:00 with an end of 10:03,
		// index 0 gives 10:00 to 10:03 instead of 10:05.
		return new Period( when, ( GetToTime() - when < detectionTimeSpan ) ? GetToTime() : when + detectionTimeSpan );
	}

	/// <summary>
	/// 期間指定に含まれている要素を検索する
	/// </summary>
	/// <param name="when">期間情報を取得する</param>
	/// <param name="index">配列のインデックス。ただしm_DetectionTimeLength-1より大きな場合は、検索期間の始点から現在時刻までの期間とする</param>
	/// <returns>検索期間</returns>
	private Period CreatePreviousPeriod( DateTime when, Int32 index )
	{
		if ( when <= this.GetFromTime() )
		{
			return null;
		}
		if ( index >= m_DetectionTimeLength )
		{
			return new Period( GetFromTime(), when );
		}

		TimeSpan detectionTimeSpan = TimeSpan.FromMinutes( m_DetectionTime[ index ] );
		// The window is not clipped at the start of the search period, so it may begin before
		// From; the next call then returns null and the loop ends.
		return new Period( when - detectionTimeSpan, when );
	}

	/// <summary>
	/// 条件下でMarkerQueryが変更されたか検索する
	/// 
	/// 注意:
	/// 変更前の登録か削除は関係がない。
	/// また、Valueを取得する度に変更が入っていないかチェックするので早い場面に
	/// Valueが呼び出されると、データベースアクセスが発生し、逆に遅くなる可能性がある。
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	private void MarkerQuery_IsModified( object sender, MarkerEventArgs e )
	{
		// Only sets a flag; the cost of rechecking falls on the next read of Value.
		m_IsModified = true;
	}

	/// <summary>
	/// 検索期間の始点を取得する
	/// </summary>
	/// <returns>始点が存在しない場合は、DateTime.MinValueを返す</returns>
	private DateTime GetFromTime()
	{
		if ( this.m_SearchPeriod == null )
		{
			return DateTime.MinValue;
		}
		else
		{
			return this.m_SearchPeriod.From;
		}
	}

	/// <summary>
	/// 検索期間の終点を取得する
	/// </summary>
	/// <returns>終点が存在しない場合は、DateTime.MaxValueを返す</returns>
	private DateTime GetToTime()
	{
		if ( this.m_SearchPeriod == null )
		{
			return DateTime.MaxValue;
		}
		else
		{
			return this.m_SearchPeriod.To;
		}
	}

	#region インターフェース
	#region foreachメソッド
	/// <summary>
	/// 現在のマーカーを取得する
	/// </summary>
	/// <returns></returns>
	public Marker Value
	{
		get
		{
			// Rechecks only after a change and only while a current marker exists; the flag is
			// cleared either way.
			if ( this.m_IsModified == true && this.m_Current != null )
			{
				// Searches just the current marker's own period and keeps it only if an equal
				// marker still matches the expression.
				IFindResult result = ( (IFinder)m_Markers ).Find( m_Current.Period, Period.Relation.LiesWithin, m_Expression );
				Boolean isFind = result.ToMarkers().Any( this.IsEqual );

				if ( isFind == false )
				{
					// A marker that was deleted or no longer matches leaves Value null.
					this.m_Current = null;
				}
				this.m_IsModified = false;
			}

			return this.m_Current;
		}
	}

	/// <summary>
	/// 条件式を満足する後続のマーカーを１つ取得する
	/// </summary>
	/// <returns>終端の場合は、false</returns>
	public Boolean MoveNext()
	{
		Int32 detectionIndex = 0;

		// The windows widen as the index grows: from 10:00 they are 10:00 to 10:05, then 10:05 to
		// 10:15, then 10:15 to 10:35, and so on.
		for ( Period currentPeriod = this.CreateNextPeriod( m_CurrentTime, detectionIndex );
				currentPeriod != null;
				currentPeriod = this.CreateNextPeriod( currentPeriod.To, ++detectionIndex ) )
		{
			// Overlaps also returns markers that started before the window, including the current
			// one again.
			IFindResult result = ( (IFinder)m_Markers ).Find( currentPeriod, Period.Relation.Overlaps, m_Expression );

			foreach ( Marker marker in result.ToMarkers() )
			{
				// Only a marker strictly after the current one is accepted, by start time or by
				// CompareTo when the start times tie, so the same marker is never returned twice.
				if ( ( m_Current == null ) ||
					( marker.Period.From > this.m_Current.Period.From ||
					( marker.Period.From == this.m_Current.Period.From && this.m_Current.CompareTo( marker ) < 0 ) ) )
				{
					this.m_Current = marker;
					// The next search begins at this marker's start, which is why the strict
					// comparison above is needed.
					this.m_CurrentTime = marker.Period.From;
					return true;
				}
			}
		}

		// When nothing is found, the current marker and time stay unchanged.
		return false;
	}

	/// <summary>
	/// 条件式を満足する前続のマーカーを１つ取得する
	/// </summary>
	/// <returns>終端の場合は、false</returns>
	public Boolean MovePrevious()
	{
		Int32 detectionIndex = 0;

		for ( Period currentPeriod = this.CreatePreviousPeriod( m_CurrentTime, detectionIndex );
				currentPeriod != null;
				currentPeriod = this.CreatePreviousPeriod( currentPeriod.From, ++detectionIndex ) )
		{
			IFindResult result = ( (IFinder)m_Markers ).Find( currentPeriod, Period.Relation.Overlaps, m_Expression );
			Marker[] markers = result.ToMarkers();

			// Scans from the end of the results so the latest earlier marker is tried first.
			for ( Int32 index = markers.Length - 1; index >= 0; index-- )
			{
				Marker marker = markers[ index ];
				if ( ( m_Current == null ) ||
					( marker.Period.From < this.m_Current.Period.From ||
					( marker.Period.From == this.m_Current.Period.From && this.m_Current.CompareTo( marker ) > 0 ) ) )
				{
					this.m_Current = marker;
					// Backward moves continue from the marker's end, mirroring the forward moves,
					// which continue from its start.
					this.m_CurrentTime = marker.Period.To;
					return true;
				}
			}
		}

		return false;
	}

	/// <summary>
	/// 検索する期間
	/// 
	/// 影響が出るのでPeriodからValue型に変更しない事。
	/// 
	/// 条件：記事APIとして、半開区間の終端は現在の終端を
	///	含まないので、現在の終端の次から検索するように設定しておくこと。
	///	
	///	以下理由
	///	
	///	+ 現在の次の終端（Next Pockect）と現在（Current）の終端が重なっている
	///		マーカーの場合、開始位置は終端位置に達したことを知らせる要素時刻が
	///		設定されている。つまり、Next Pocketの終端とCurrentの終端が一緒に
	///		検索されるため
	///	+ ex) Aのマーカーの終端は 00:00:00.000 , Bのマーカーの開始時刻は
	///		00:00:00.000 なので Aのマーカーの終端情報に基づく検索を実施すると、
	///		Bも期間に含まれる。
	/// </summary>
	public Period SearchPeriod
	{
		get
		{
			return this.m_SearchPeriod;
		}

		set
		{
			this.m_SearchPeriod = value;
		}
	}


	/// <summary>
	/// 指示したマーカー情報と比較する
	/// </summary>
	/// <param name="origin">基にするマーカー情報</param>
	/// <returns></returns>
	private Boolean IsEqual( Marker origin )
	{
		// Used by Value to find the current marker again in a fresh result.
		return ( origin.CompareTo( m_Current ) == 0 );
	}
	#endregion
	#endregion
}
