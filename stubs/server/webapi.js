// Stand-in for the game's MobileApi web host (https://www.game-server.example/roulette_virtual//MobileApi/Mobileapi/<name>):
// accounts, points, transactions, transfers, top-ups, daily reward, spin wheel, tournaments, chips criteria and live matches,
// answered from the state server.js keeps. POST a JSON body to .../MobileApi/Mobileapi/<name>. The signed-in user is the
// one whose login token comes in the "token" header (or a token/auth body field); a token that matches no session is
// refused; without a token a body userId names the user.
// Every reply: {"status": 1 | 0, "message": …, "resultObject": …}; status 0 carries the reason in message.
// user = {id, username, email, mobileNo, socialId, account_type, chips, gold}
//   registration {username, email, socialId, password, mobileNo, accountType} -> user ("User already registered" for the same
//       email and password; another password is refused); new users start with 5000 chips
//   login {email, password} -> user + token + dailyReward {day, chips} (null once claimed today); unknown email or wrong password refused
//   logout {email} + token -> null, the token ends
//   getUserDetails {userId} + token -> user + topUpRequests [{requestId, fromUserId, fromUsername, amount, status, date}] (received, pending)
//   getUserDetailsByUserIdWithOutToken {userId} -> message "success", [{id, username, email, chips, gold, account_type}]; ids <= 0 are bots
//   updateUserDetails {username, gamePoints, isSpin} + token -> user (name set when given; chips set to gamePoints, kept as a
//       "Spin wheel" transaction when isSpin is "1")
//   getAllTransaction {currentpage} + token -> {currentpage, totalPages, earned, spent, transactions [{id, date, description,
//       amount}]} (page from 0, 10 rows, newest first)
//   redeemMoney {tranferMethod (receiver's id, email or username), amount} + token -> sender's user; the points leave the sender
//       at once and reach the receiver as a pending top-up request
//   updateTopUpRequest {requestId, status ("2" accept: receiver credited, "3" reject: sender refunded)} + token -> user
//   claimReward {rewardChips} + token -> user + claimed {day, chips}; the reward offered at login, once a day (day 1..7 streak, day*100 chips)
//   getAllSpinWheelValue {} -> [{id, value}]
//   getAllTournament {} -> [{id, name, participatingChip, minimumBet, maximumBet, chipsAllow, noOfRounds}] (strings)
//   getAllChipsCriterias {} -> {OnlineMultiplayer, PlayWithFriends, SinglePlayer, Tournament, Live} each
//       {MIN_CHIPS_TO_SHOW, MAX_CHIPS_TO_SHOW, MIN_BET, MAX_BET}
//   getMatchId {userId} (+ token) -> {matchId, remainingTime}: the open live match, betting for 90 s from its start; draws
//       are 0-36, and a bet on 00 is taken and loses
//   submitBet {userId, matchId, bets [{number, betValue}]} (+ token) -> {matchId, totalBetting}; replaces the user's bets of that match
//   getWinningNumber {matchId} (+ token) -> WinningDetails {winningNumber (00 as 37), bettingOnWinningNumber, totalBetting} + number
//       ("00".."36"), winAmount, looseAmount, chips, bets [{number, betValue, winValue}], message "You Win" / "You lose" /
//       "No record found"; the first request (or the 90 s end) closes the match, draws it and settles every bet on it
'use strict';
const crypto = require('crypto');

const LIVE_SECONDS = 90, PAGE = 10;

module.exports = (S, log) => {
  const ok = (message, resultObject) => ({ status: 1, message, resultObject: resultObject === undefined ? null : resultObject });
  const fail = (message) => ({ status: 0, message, resultObject: null });
  const pub = (u) => ({ id: u.id, username: u.username, email: u.email, mobileNo: u.mobileNo, socialId: u.socialId,
    account_type: u.account_type, chips: u.chips, gold: u.gold });
  const byEmail = (email) => [...S.users.values()].find((u) => u.email.toLowerCase() === String(email || '').trim().toLowerCase());
  const today = () => Math.floor(Date.now() / 86400000);
  const int = (v) => (/^\s*-?\d+\s*$/.test(String(v)) ? parseInt(v, 10) : NaN);
  const liveMatches = new Map();

  // The daily reward on offer: none once claimed today; the day after a claim continues the streak (1..7), else day 1.
  function offer(u) {
    if (u.reward.last === today()) return null;
    const day = u.reward.last === today() - 1 ? (u.reward.day % 7) + 1 : 1;
    return { day, chips: day * 100 };
  }

  // The signed-in user, or the reason there is none.
  function who(ctx) {
    if (ctx.token) {
      const u = S.userByToken(ctx.token);
      if (!u || (ctx.body.userId !== undefined && ctx.body.userId !== '' && +ctx.body.userId !== u.id)) return 'Invalid token';
      return u;
    }
    return S.users.get(+ctx.body.userId) || 'Please login first';
  }
  const withUser = (fn) => (ctx) => { const u = who(ctx); return typeof u === 'string' ? fail(u) : fn(u, ctx.body); };

  function transactions(u, b) {
    const page = Math.max(0, int(b.currentpage) || 0);
    const earned = u.transactions.filter((t) => t.amount > 0).reduce((s, t) => s + t.amount, 0);
    const spent = u.transactions.filter((t) => t.amount < 0).reduce((s, t) => s - t.amount, 0);
    return ok('success', { currentpage: page, totalPages: Math.ceil(u.transactions.length / PAGE), earned, spent,
      transactions: u.transactions.slice(page * PAGE, page * PAGE + PAGE) });
  }

  function parseBets(bets) {
    return Array.isArray(bets) ? bets.map((b) => ({ number: String(b.number), betValue: +b.betValue })) : null;
  }

  function closeLive(m) {
    if (m.number !== null) return;
    clearTimeout(m.timer);
    m.number = S.draw();
    for (const [uid, bets] of m.bets) {
      const u = S.users.get(uid), r = S.settle(bets, m.number);
      S.credit(u, r.win - r.lose, `Live match ${m.matchId}: number ${m.number}`);
      m.results.set(uid, r);
    }
    log('live match', m.matchId, 'number', m.number);
  }

  const calls = {
    registration(ctx) {
      const b = ctx.body, email = String(b.email || '').trim(), password = String(b.password || '');
      if (!email) return fail('Email is required');
      const old = byEmail(email);
      if (old) return old.password === password ? ok('User already registered', pub(old)) : fail('Email already registered');
      const u = { id: S.nextUserId++, username: String(b.username || '').trim() || email.split('@')[0], email, password,
        socialId: String(b.socialId || ''), mobileNo: String(b.mobileNo || ''), account_type: String(b.accountType || '0'),
        chips: 0, gold: 0, token: '', transactions: [], reward: { day: 0, last: null } };
      S.users.set(u.id, u);
      S.credit(u, S.START_CHIPS, 'Welcome chips');
      return ok('Registration successfully', pub(u));
    },
    login(ctx) {
      const u = byEmail(ctx.body.email);
      if (!u) return fail('User not found');
      if (u.password !== String(ctx.body.password || '')) return fail('Invalid password');
      u.token = crypto.randomBytes(16).toString('hex');
      return ok('Login successfully', Object.assign(pub(u), { token: u.token, dailyReward: offer(u) }));
    },
    logout(ctx) {
      const u = ctx.token ? S.userByToken(ctx.token) : byEmail(ctx.body.email);
      if (!u) return fail(ctx.token ? 'Invalid token' : 'User not found');
      u.token = '';
      return ok('Logout successfully', null);
    },
    getUserDetails: withUser((u) => ok('success', Object.assign(pub(u), {
      topUpRequests: S.topUps.filter((r) => r.toUserId === u.id && r.status === 1)
        .map((r) => ({ requestId: r.requestId, fromUserId: r.fromUserId, fromUsername: S.users.get(r.fromUserId).username,
          amount: r.amount, status: r.status, date: r.date })),
    }))),
    getUserDetailsByUserIdWithOutToken(ctx) {
      const p = S.player(ctx.body.userId);
      if (!p) return fail('No record found');
      return ok('success', [{ id: p.id, username: p.username, email: p.email || '', chips: p.chips, gold: p.gold || 0,
        account_type: p.account_type || '0' }]);
    },
    updateUserDetails: withUser((u, b) => {
      if (String(b.username || '').trim()) u.username = String(b.username).trim();
      const points = int(b.gamePoints);
      if (!isNaN(points)) S.credit(u, points - u.chips, String(b.isSpin) === '1' ? 'Spin wheel' : 'Points updated');
      return ok('User details updated successfully', pub(u));
    }),
    getAllTransaction: withUser(transactions),
    redeemMoney: withUser((u, b) => {
      const account = String(b.tranferMethod || '').trim(), amount = int(b.amount);
      if (!account || !(amount > 0)) return fail('Enter a valid account and amount');
      const to = S.users.get(int(account)) || byEmail(account) || [...S.users.values()].find((x) => x.username === account);
      if (!to) return fail('Account not found');
      if (to === u) return fail('You cannot transfer points to your own account');
      if (u.chips < amount) return fail('Insufficient points');
      S.credit(u, -amount, `Transfer to ${to.username}`);
      S.topUps.push({ requestId: String(S.topUps.length + 1), fromUserId: u.id, toUserId: to.id, amount, status: 1,
        date: new Date().toISOString().slice(0, 16).replace('T', ' ') });
      return ok(`${amount} points sent to ${to.username}`, pub(u));
    }),
    updateTopUpRequest: withUser((u, b) => {
      const r = S.topUps.find((x) => x.requestId === String(b.requestId) && x.toUserId === u.id);
      if (!r) return fail('Request not found');
      if (r.status !== 1) return fail('Request already answered');
      const from = S.users.get(r.fromUserId);
      if (String(b.status) === '2') {
        r.status = 2;
        S.credit(u, r.amount, `Top-up from ${from.username}`);
        return ok('Top-up request accepted', pub(u));
      }
      if (String(b.status) === '3') {
        r.status = 3;
        S.credit(from, r.amount, `Top-up rejected by ${u.username}`);
        return ok('Top-up request rejected', pub(u));
      }
      return fail('Invalid status');
    }),
    claimReward: withUser((u) => {
      const o = offer(u);
      if (!o) return fail('Daily reward already claimed');
      u.reward = { day: o.day, last: today() };
      S.credit(u, o.chips, `Daily reward day ${o.day}`);
      return ok(`You got ${o.chips} chips`, Object.assign(pub(u), { claimed: o }));
    }),
    getAllSpinWheelValue: () => ok('success', S.spinWheelValues.map((value, i) => ({ id: i + 1, value }))),
    getAllTournament: () => ok('success', S.tournaments),
    getAllChipsCriterias: () => ok('success', S.chipsCriterias),
    getMatchId: withUser(() => {
      const t = Date.now() / 1000;
      let m = [...liveMatches.values()].find((x) => x.number === null);
      if (!m) {
        m = { matchId: S.nextMatchId++, start: t, number: null, bets: new Map(), results: new Map() };
        m.timer = setTimeout(() => closeLive(m), LIVE_SECONDS * 1000);
        liveMatches.set(m.matchId, m);
      }
      return ok('success', { matchId: m.matchId, remainingTime: Math.max(0, Math.floor(m.start + LIVE_SECONDS - t)) });
    }),
    submitBet: withUser((u, b) => {
      const m = liveMatches.get(int(b.matchId)), bets = parseBets(b.bets);
      if (!m) return fail('Match not found');
      if (m.number !== null) return fail('Betting time is over');
      if (!bets || !bets.length) return fail('No bets to submit');
      const bad = bets.find((x) => !S.validBet(x));
      if (bad) return fail('Invalid bet on ' + bad.number);
      const total = bets.reduce((s, x) => s + x.betValue, 0);
      if (total > u.chips) return fail('Insufficient chips');
      m.bets.set(u.id, bets);
      return ok('Bet submitted successfully', { matchId: m.matchId, totalBetting: total });
    }),
    getWinningNumber: withUser((u, b) => {
      const m = liveMatches.get(int(b.matchId));
      if (!m) return fail('Match not found');
      closeLive(m);
      const r = m.results.get(u.id);
      return ok(r ? (r.win > 0 ? 'You Win' : 'You lose') : 'No record found', {
        winningNumber: m.number === '00' ? 37 : +m.number, number: m.number, bettingOnWinningNumber: r ? r.onNumber : 0,
        totalBetting: r ? r.total : 0, winAmount: r ? r.win : 0, looseAmount: r ? r.lose : 0, chips: u.chips, bets: r ? r.rows : [] });
    }),
  };
  const byName = new Map(Object.keys(calls).map((k) => [k.toLowerCase(), calls[k]]));

  function parseBody(text) {
    try { const j = JSON.parse(text); if (j && typeof j === 'object') return j; } catch (e) { /* not JSON: no fields */ }
    return {};
  }

  return (req, res) => {
    const chunks = [];
    req.on('data', (c) => chunks.push(c));
    req.on('end', () => {
      const path = req.url.split('?')[0];
      const name = (/\/MobileApi\/Mobileapi\/([^/]+)\/?$/i.exec(path) || [])[1];
      const send = (code, reply) => {
        res.writeHead(code, { 'Content-Type': 'application/json' });
        res.end(JSON.stringify(reply));
      };
      const call = name && byName.get(name.toLowerCase());
      if (!call) return send(404, fail('Unknown call ' + path));
      const body = parseBody(Buffer.concat(chunks).toString('utf8'));
      const token = req.headers.token || body.token || body.auth || '';
      let reply;
      try { reply = call({ body, token }); } catch (e) { log('error in', name, e.stack); reply = fail('Server error'); }
      log('web', name, JSON.stringify(body), '->', reply.status, reply.message);
      send(200, reply);
    });
  };
};
